<%@ Page language="c#" AutoEventWireup="false" Inherits="prjstart.checkoutpage" %>
<html><head><title>Emall - Check out</title></head>
<body><form runat="server">
<h2>Check out</h2>
<asp:Label id="Messg" runat="server" /><br>
<asp:DataGrid id="dgShoppingCart" runat="server" />
<asp:Label id="lblTotal" runat="server" /><br>
<asp:Label id="lblCardType" Text="Card type" runat="server" />
<asp:DropDownList id="cmbCard" runat="server"><asp:ListItem>MasterCard</asp:ListItem><asp:ListItem>AmericanExpress</asp:ListItem><asp:ListItem>Visa</asp:ListItem></asp:DropDownList><br>
<asp:Label id="lblCardNumber" Text="Card number" runat="server" />
<asp:TextBox id="txtCardNumber" runat="server" /><br>
<asp:Button id="Button1" Text="Submit" runat="server" />
<a href="default.aspx">Home</a>
</form></body></html>
