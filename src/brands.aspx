<%@ Page language="c#" AutoEventWireup="false" Inherits="prjstart.ShowBrands" %>
<%@ Register TagPrefix="uc" TagName="header" Src="header.ascx" %>
<%@ Register TagPrefix="uc" TagName="usermenu" Src="usermenu.ascx" %>
<html><head><title>Emall - Brands</title></head>
<body><form runat="server">
<uc:header runat="server" />
<table><tr><td valign="top"><uc:usermenu runat="server" /></td><td valign="top">
<asp:DataList id="dsShowBrands" runat="server">
<ItemTemplate><a href='othermobiles.aspx?brandID=<%# Eval("internalproductsubcategoryid") %>'><%# Eval("categorysubname") %></a></ItemTemplate>
</asp:DataList></td></tr></table>
</form></body></html>
