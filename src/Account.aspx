<%@ Page language="c#" AutoEventWireup="false" Inherits="prjstart.Account" %>
<html><head><title>Emall - Account</title></head>
<body><form runat="server">
<asp:Label id="lblCustomize" runat="server" />
<asp:DataGrid id="dgAccount" AutoGenerateColumns="false" runat="server">
<Columns>
<asp:HyperLinkColumn DataNavigateUrlField="orderid" DataNavigateUrlFormatString="orderdetails.aspx?OrderID={0}" DataTextField="orderid" HeaderText="Order" />
<asp:BoundColumn DataField="totalorders" HeaderText="Total" />
<asp:BoundColumn DataField="orderdate" HeaderText="Ordered on" />
<asp:BoundColumn DataField="shipdate" HeaderText="Ships on" />
</Columns>
</asp:DataGrid>
<asp:Button id="cmdBack" Text="Back" runat="server" />
</form></body></html>
