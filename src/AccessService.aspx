<%@ Page language="c#" AutoEventWireup="false" Inherits="prjstart.AccessService" %>
<html><head><title>Emall - Order status</title></head>
<body><form runat="server">
<asp:Label id="lblHeading" runat="server" /><br>
Email address <asp:TextBox id="txtEmailAddress" runat="server" /><br>
Order id <asp:TextBox id="txtOrderId" runat="server" /><br>
<asp:Button id="cmdSubmit" Text="Check status" runat="server" /><br>
<asp:DataGrid id="dgForServices" runat="server" />
<asp:Label id="lblPay" runat="server" />
</form></body></html>
