<%@ Page language="c#" AutoEventWireup="false" Inherits="prjstart.SearchResults" %>
<%@ Register TagPrefix="uc" TagName="header" Src="header.ascx" %>
<%@ Register TagPrefix="uc" TagName="usermenu" Src="usermenu.ascx" %>
<html><head><title>Emall - Search</title></head>
<body><form runat="server">
<uc:header runat="server" />
<table><tr><td valign="top"><uc:usermenu runat="server" /></td><td valign="top">
Results for <asp:TextBox id="txtHidden" ReadOnly="true" runat="server" />: <asp:Label id="lblMessage" runat="server" />
<asp:DataList id="dsSearchResults" runat="server">
<ItemTemplate><a href='productdetails.aspx?productID=<%# Eval("productid") %>'><img src='getImage.aspx?ID=<%# Eval("productid") %>&ThumbNail=1' alt='<%# Eval("imagename") %>'>
<%# Eval("modelname") %></a> Rs <%# Eval("unitcost") %></ItemTemplate>
</asp:DataList></td></tr></table>
</form></body></html>
