<%@ Page language="c#" AutoEventWireup="false" Inherits="prjstart.WebForm3" %>
<html><head><title>Emall - Product</title>
<script>var dateField;
function callme(){alert('Please upload the product image first.');}
function callerr(m){alert(m);}
function CallDatePopup(c,w,h){dateField=c;window.open('normevex/Parent.aspx','calendar','width='+w+',height='+h);}</script></head>
<body><form enctype="multipart/form-data" runat="server">
<h2>Product</h2>
Image <input type="file" id="File1" runat="server" /> <input type="submit" id="Submit1" value="Upload" runat="server" />
<asp:Label id="lblImage" runat="server" /> <asp:Label id="lblImageType" runat="server" /> <asp:Label id="Messg" runat="server" />
<asp:Label id="Label2" Visible="false" runat="server" /><br>
Product code <asp:TextBox id="txtProductCode" runat="server" /><br>
Product name <asp:TextBox id="txtProductName" runat="server" /><br>
Category <asp:DropDownList id="cmbCategoryName" AutoPostBack="true" DataTextField="categoryname" DataValueField="categoryid" runat="server" /><br>
Subcategory <asp:DropDownList id="cmbSubCategoryName" DataTextField="categorysubname" DataValueField="internalproductsubcategoryid" runat="server" /><br>
Unit cost <asp:TextBox id="txtunitcost" runat="server" /><br>
Description <asp:TextBox id="txtproductdescripton" TextMode="MultiLine" runat="server" /><br>
Date added <asp:TextBox id="txtDateAdded" runat="server" /> <asp:ImageButton id="ImageButton1" AlternateText="Pick a date" runat="server" /><br>
<asp:Button id="cmdOK" Text="OK" runat="server" />
<asp:Button id="cmdNew" Text="New" runat="server" />
<asp:Button id="cmdCancel" Text="Cancel" runat="server" />
</form></body></html>
