<%@ Page language="c#" AutoEventWireup="false" Inherits="prjstart.ShoppingCart1" %>
<%@ Register TagPrefix="uc" TagName="header" Src="header.ascx" %>
<html><head><title>Emall - Shopping cart</title></head>
<body><form runat="server">
<uc:header runat="server" />
<h2>Your shopping cart</h2>
<asp:Label id="txtError" runat="server" />
<asp:DataGrid id="dgShoppingGrid" AutoGenerateColumns="false" DataKeyField="quantity" runat="server">
<Columns>
<asp:TemplateColumn HeaderText="Product ID"><ItemTemplate><asp:Label id="ProductID" Text='<%# Eval("productid") %>' runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="modelname" HeaderText="Model" />
<asp:BoundColumn DataField="modelnumber" HeaderText="Model number" />
<asp:TemplateColumn HeaderText="Quantity"><ItemTemplate><asp:TextBox id="txtQuantity" Columns="4" Text='<%# Eval("quantity") %>' runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="unitcost" HeaderText="Unit cost" />
<asp:BoundColumn DataField="totalamount" HeaderText="Amount" />
<asp:TemplateColumn HeaderText="Remove"><ItemTemplate><asp:CheckBox id="chkRemove" runat="server" /></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<asp:Label id="lblTotal" runat="server" /><br>
<asp:Button id="cmdUpdate" Text="Update cart" runat="server" />
<asp:Button id="cmdCheckOut" Text="Check out" runat="server" />
</form></body></html>
