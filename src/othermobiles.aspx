<%@ Page language="c#" AutoEventWireup="false" Inherits="prjstart.Productslist" %>
<%@ Register TagPrefix="uc" TagName="header" Src="header.ascx" %>
<%@ Register TagPrefix="uc" TagName="usermenu" Src="usermenu.ascx" %>
<html><head><title>Emall - Products</title></head>
<body><form runat="server">
<uc:header runat="server" />
<table><tr><td valign="top"><uc:usermenu runat="server" /></td><td valign="top">
<asp:DataList id="Prodlist" runat="server">
<ItemTemplate><a href='productdetails.aspx?productID=<%# Eval("productid") %>'><img src='getImage.aspx?ID=<%# Eval("productid") %>&ThumbNail=1' alt='<%# Eval("imagename") %>'>
<%# Eval("modelname") %></a> (<%# Eval("categoryname") %>, <%# Eval("modelnumber") %>) Rs <%# Eval("unitcost") %></ItemTemplate>
</asp:DataList></td></tr></table>
</form></body></html>
