<%@ Page language="c#" AutoEventWireup="false" Inherits="prjstart.errorpage" %>
<html><head><title>Emall - Error</title></head>
<body><form runat="server">
<asp:Label id="Label1" Text="Sorry, an error occurred. Please try again." runat="server" /><br>
<a href="default.aspx">Home</a>
</form></body></html>
