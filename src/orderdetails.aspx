<%@ Page language="c#" AutoEventWireup="false" Inherits="prjstart.OrderDetails" %>
<html><head><title>Emall - Order details</title></head>
<body><form runat="server">
<asp:Label id="lblCustomize" runat="server" /><br>
<asp:Label id="lblError" runat="server" />
<asp:Label id="lblOrderName" Text="Order details" runat="server" /><br>
<asp:Label id="lblOrderNumber" runat="server" /><br>
<asp:Label id="lblOrderDate" runat="server" /><br>
<asp:Label id="lblShippedDate" runat="server" /><br>
<asp:DataGrid id="dgOrderDetails" runat="server" />
<asp:Label id="lblGrandTotal" runat="server" /><br>
<a href="Account.aspx">Back to my account</a>
</form></body></html>
