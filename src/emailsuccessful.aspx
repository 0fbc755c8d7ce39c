<%@ Page language="c#" AutoEventWireup="false" Inherits="prjstart.emailsuccessful" %>
<html><head><title>Emall - Thank you</title></head>
<body><form runat="server">
<asp:Label id="lblThanks" runat="server" /><br>
<asp:Button id="Button1" Text="Details" runat="server" />
</form></body></html>
