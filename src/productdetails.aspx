<%@ Page language="c#" AutoEventWireup="false" Inherits="prjstart.ProductDetails1" %>
<%@ Register TagPrefix="uc" TagName="header" Src="header.ascx" %>
<%@ Register TagPrefix="uc" TagName="usermenu" Src="usermenu.ascx" %>
<%@ Register TagPrefix="uc" TagName="productreviews" Src="productreviews.ascx" %>
<html><head><title>Emall - Product details</title></head>
<body><form runat="server">
<uc:header runat="server" />
<table><tr><td valign="top"><uc:usermenu runat="server" /></td><td valign="top">
<asp:DataList id="dsProductlist" runat="server">
<ItemTemplate><img src='getImage.aspx?ID=<%# Eval("productid") %>' alt='<%# Eval("imagename") %>'><br>
Model: <%# Eval("modelname") %><br>Model number: <%# Eval("modelnumber") %><br>
Brand: <%# Eval("categorysubname") %><br>Price: Rs <%# Eval("unitcost") %><br><%# Eval("description") %><br>
<a href='addtocart.aspx?productID=<%# Eval("productid") %>'>Add to cart</a> |
<a href='ReviewPage.aspx?productID=<%# Eval("productid") %>'>Review this product</a> |
<a href='email.aspx?productid=<%# Eval("productid") %>&productname=<%# Server.UrlEncode(Eval("modelname").ToString()) %>'>Recommend to a friend</a></ItemTemplate>
</asp:DataList>
<uc:productreviews runat="server" /></td></tr></table>
</form></body></html>
