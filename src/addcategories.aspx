<%@ Page language="c#" AutoEventWireup="false" Inherits="prjstart.addcategories" %>
<html><head><title>Emall - Category</title>
<script>function ShowMessage(m){alert(m);}</script></head>
<body><form runat="server">
<h2>Product category</h2>
Category name <asp:TextBox id="txtCategoryName" runat="server" /><br>
<asp:Button id="Button1" Text="Save" runat="server" />
<asp:Button id="cmdnew" Text="New" runat="server" />
<asp:Button id="Cancel" Text="Cancel" runat="server" />
</form></body></html>
