<%@ Control Language="c#" AutoEventWireup="false" Inherits="prjstart.header" %>
<h1>Emall</h1>
<asp:HyperLink id="HyperLink1" NavigateUrl="default.aspx" Text="Home" runat="server" /> |
<asp:HyperLink id="HyperLink2" NavigateUrl="ShoppingCart1.aspx" Text="Shopping cart" runat="server" /> |
<asp:HyperLink id="HyperLink3" NavigateUrl="Account.aspx" Text="My account" runat="server" /> |
<asp:HyperLink id="HyperLink4" NavigateUrl="AccessService.aspx" Text="Order status" runat="server" /> |
Search <asp:TextBox id="txtSearch" runat="server" /> <asp:Button id="cmdGo" Text="Go" runat="server" />
<hr>
