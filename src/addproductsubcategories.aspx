<%@ Page language="c#" AutoEventWireup="false" Inherits="prjstart.addproductsubcategories" %>
<html><head><title>Emall - Subcategory</title>
<script>function ShowMessage(m){alert(m);}</script></head>
<body><form runat="server">
<h2>Product subcategory</h2>
Category <asp:DropDownList id="cmbCategoryName" DataTextField="categoryname" DataValueField="categoryid" runat="server" /><br>
Subcategory name <asp:TextBox id="txtSubCategoryName" runat="server" /><br>
<asp:Button id="Button1" Text="Save" runat="server" />
<asp:Button id="cmdnew" Text="New" runat="server" />
<asp:Button id="Cancel" Text="Cancel" runat="server" />
</form></body></html>
