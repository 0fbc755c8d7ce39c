<%@ Page language="c#" AutoEventWireup="false" Inherits="prjstart.adminpage" %>
<html><head><title>Emall - Admin</title></head>
<body><form runat="server">
<h2><asp:Label id="Welcomemsg" runat="server" /></h2>
<asp:HyperLink id="HyperLink1" NavigateUrl="addcategories.aspx" Text="Add category" runat="server" /><br>
<asp:HyperLink id="HyperLink2" NavigateUrl="addproductsubcategories.aspx" Text="Add subcategory" runat="server" /><br>
<asp:HyperLink id="HyperLink3" NavigateUrl="WebForm3.aspx" Text="Add product" runat="server" /><br>
<asp:HyperLink id="HyperLink4" NavigateUrl="DispReport.aspx" Text="Sales report" runat="server" /><br>
<asp:HyperLink id="hyChangePass" Text="Change password" runat="server" /><br>
<asp:HyperLink id="HyperLink5" NavigateUrl="login.aspx" Text="Log in as another user" runat="server" />
</form></body></html>
