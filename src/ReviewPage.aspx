<%@ Page language="c#" AutoEventWireup="false" Inherits="prjstart.ReviewPage" %>
<html><head><title>Emall - Review</title></head>
<body><form runat="server">
<h2>Review <asp:Label id="lblModelName" runat="server" /></h2>
<asp:Label id="lblMsg" runat="server" /><br>
Your name <asp:TextBox id="txtCustomerName" runat="server" /><br>
Your email <asp:TextBox id="txtEmail" runat="server" /><br>
Rating <asp:DropDownList id="cmbRating" runat="server"><asp:ListItem>1</asp:ListItem><asp:ListItem>2</asp:ListItem><asp:ListItem>3</asp:ListItem><asp:ListItem>4</asp:ListItem><asp:ListItem>5</asp:ListItem></asp:DropDownList><br>
Comments <asp:TextBox id="txtComments" TextMode="MultiLine" runat="server" /><br>
<asp:Button id="cmbSend" Text="Send" runat="server" />
<asp:Button id="cmdnew" Text="New" runat="server" />
<asp:Button id="cmdCancel" Text="Cancel" runat="server" />
</form></body></html>
