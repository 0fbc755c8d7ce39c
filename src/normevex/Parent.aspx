<%@ Page language="c#" AutoEventWireup="false" Inherits="normevex.Parent" %>
<html><head><title>Choose a date</title>
<script>function returnDate(){opener.document.getElementById(opener.dateField).value='<%= strSelectedDate %>';window.close();}</script></head>
<body><form runat="server">
<asp:Calendar id="myCalendar" runat="server" />
<input type="button" id="btnReturnDate" value="Return" onclick="returnDate();" runat="server" />
<input type="button" id="btnCloseWindow" value="Close" onclick="window.close();" runat="server" />
</form></body></html>
