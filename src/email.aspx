<%@ Page language="c#" AutoEventWireup="false" Inherits="prjstart.Email" %>
<html><head><title>Emall - Recommend</title>
<script>var mail=/^[^@\s]+@[^@\s]+\.[^@\s]+$/;
function open(m){alert(m);}
function fortoemail(){if(!mail.test(document.getElementById('txtTo').value))alert('Please enter a valid email id for your friend.');}
function forfromemail(){if(!mail.test(document.getElementById('txtFrom').value))alert('Please enter a valid email id.');}</script></head>
<body><form runat="server">
<h2>Recommend to a friend</h2>
<asp:Label id="lblTitle" runat="server" /><br>
<asp:Label id="lblProductName" runat="server" /><br>
Your name* <asp:TextBox id="txtYourName" runat="server" /><br>
Your email* <asp:TextBox id="txtFrom" runat="server" /><br>
Friend's email* <asp:TextBox id="txtTo" runat="server" /><br>
Subject* <asp:TextBox id="txtSubject" runat="server" /><br>
Message <asp:TextBox id="txtMessage" TextMode="MultiLine" Columns="60" Rows="5" runat="server" /><br>
Mail server <asp:TextBox id="txtMailServer" runat="server" /><br>
<asp:Button id="cmdRecommend" Text="Recommend" runat="server" />
<asp:Button id="Button1" Text="Back to the product" runat="server" />
</form></body></html>
