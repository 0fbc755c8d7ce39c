/*
 * Covers the visitor-facing services: product reviews, recommending a product by mail, order
 * status through the SOAP web service and through its page, and product images. For the
 * recommendation the test takes the mail server's place. ReceiveOneMail listens on loopback port
 * 25 on a background task while the form is posted. The test then checks the SMTP dialogue that
 * arrived. The listener is started before the post so that the site's connection finds it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;

namespace prjstart.Tests
{
	[Collection("site")]
	public class ServiceTests
	{
		[Fact]
		public void ReviewIsSavedShownReadOnlyAndOnTheProduct()
		{
			string name = Shop.Unique("Reviewed");
			var ids = Shop.Catalogue(out _, out _, (name, "20"));
			var b = new Browser();
			b.Get("ReviewPage.aspx?productID=" + ids[0]);
			Assert.Contains(name, b.Html);
			b.Post("cmbSend", new Dictionary<string, string> { ["txtCustomerName"] = "Vera", ["txtEmail"] = "vera@example.com", ["cmbRating"] = "4", ["txtComments"] = "Works well" });
			// Saving a review redirects to the same page in Mode=Edit, with the fields disabled
			// and the chosen rating selected.
			Assert.Contains("Mode=Edit", b.Url.Query);
			Assert.Contains("value=\"Vera\"", b.Tag("txtCustomerName"));
			Assert.Contains("disabled", b.Tag("txtCustomerName"));
			Assert.Contains("<option selected=\"selected\" value=\"4\">4</option>", b.Html);
			b.Post("cmdnew");
			Assert.Contains("Mode=Add", b.Url.Query);
			// Cancel leads back to the product, where the saved review now appears.
			b.Post("cmdCancel");
			Assert.EndsWith("productdetails.aspx", b.Url.AbsolutePath);
			Assert.Contains("Vera", b.Html);
			Assert.Contains("Works well", b.Html);
		}

		[Fact]
		public void RecommendSendsTheMailAndLeadsBackToTheProduct()
		{
			var ids = Shop.Catalogue(out _, out _, (Shop.Unique("Gift"), "20"));
			var b = new Browser();
			// The product name comes from the query string and is shown HTML-encoded, so the &
			// decoded from %26 appears as &amp;.
			b.Get("http://127.0.0.1/prjstart/email.aspx?productid=" + ids[0] + "&productname=Salt%20%26%20Pepper");
			Assert.Contains("Thanks for recommending Salt &amp; Pepper", b.Html);
			// Posting with every field empty returns one script that lists the four missing
			// fields.
			Assert.Contains("open('Please enter your name.\\nPlease enter your email ID.\\nPlease enter your subject.\\nPlease enter your freinds email id.\\n')", b.Post("cmdRecommend"));

			var listener = new TcpListener(IPAddress.Loopback, 25);
			listener.Start();
			Task<string> mail = Task.Run(() => ReceiveOneMail(listener));
			b.Post("cmdRecommend", new Dictionary<string, string> { ["txtYourName"] = "Sam", ["txtFrom"] = "sam@example.com", ["txtTo"] = "friend@example.com", ["txtSubject"] = "Look at this" });
			// Wait returns false if no complete dialogue arrives within 30 seconds, which fails
			// the test instead of letting it hang.
			Assert.True(mail.Wait(TimeSpan.FromSeconds(30)));
			listener.Stop();
			Assert.EndsWith("emailsuccessful.aspx", b.Url.AbsolutePath);
			// The optional space lets the pattern match both the MAIL FROM:<...> and the MAIL
			// FROM: <...> forms.
			Assert.Matches("MAIL FROM: ?<sam@example.com>", mail.Result);
			Assert.Matches("RCPT TO: ?<friend@example.com>", mail.Result);
			Assert.Contains("Subject: Look at this", mail.Result);
			// The mail must carry a link to the recommended product on 127.0.0.1.
			Assert.Contains("http://127.0.0.1/prjstart/productdetails.aspx?productId=" + ids[0], mail.Result);
			// Button1 on the success page returns to the recommended product.
			b.Post("Button1");
			Assert.Contains("productdetails.aspx?productId=" + ids[0], b.Url.ToString());
		}

		[Fact]
		public void OrderStatusFromTheServiceAndItsPage()
		{
			string name = Shop.Unique("Tracked");
			string order = Shop.Order(name, "60", 1, out _, out string email);

			// A SOAP 1.1 envelope that calls CheckStatus in the service's tempuri.org namespace,
			// with the customer's email and order id.
			var soap = "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>" +
				"<CheckStatus xmlns=\"http://tempuri.org/\"><emailaddress>" + email + "</emailaddress><orderid>" + order + "</orderid></CheckStatus></soap:Body></soap:Envelope>";
			var request = new HttpRequestMessage(HttpMethod.Post, Site.Root + "ShoppingServices.asmx") { Content = new StringContent(soap, Encoding.UTF8, "text/xml") };
			// ASP.NET web services choose the SOAP 1.1 method from this SOAPAction header, which
			// must match the namespace and the method name.
			request.Headers.Add("SOAPAction", "\"http://tempuri.org/CheckStatus\"");
			string answer = new HttpClient().Send(request).Content.ReadAsStringAsync().Result;
			Assert.Contains("<modelname>" + name + "</modelname>", answer);

			var page = new Browser();
			page.Get("AccessService.aspx");
			page.Post("cmdSubmit", new Dictionary<string, string> { ["txtEmailAddress"] = email, ["txtOrderId"] = order });
			Assert.Contains(name, page.Html);
			// One unit at 60 gives this grand total.
			Assert.Contains("Grand Total  Rs60", page.Html);
			page.Post("cmdSubmit", new Dictionary<string, string> { ["txtEmailAddress"] = "nobody@example.com", ["txtOrderId"] = order });
			// The same order id is refused when paired with an email that did not place it.
			Assert.Contains("Not a valid email id", page.Html);
		}

		[Fact]
		public void ProductImageAsThumbnailAndAsStored()
		{
			var ids = Shop.Catalogue(out _, out _, (Shop.Unique("Pictured"), "20"));
			var http = new HttpClient();
			var thumb = http.GetAsync(Site.Root + "getImage.aspx?ID=" + ids[0] + "&ThumbNail=1").Result;
			Assert.Equal("image/gif", thumb.Content.Headers.ContentType.MediaType);
			byte[] gif = thumb.Content.ReadAsByteArrayAsync().Result;
			// The thumbnail is served as a GIF. Bytes 6 to 9 of a GIF header hold the logical
			// screen width and height as little-endian 16-bit values, so both must be 100.
			Assert.Equal("GIF", Encoding.ASCII.GetString(gif, 0, 3));
			Assert.Equal(100, BitConverter.ToUInt16(gif, 6));
			Assert.Equal(100, BitConverter.ToUInt16(gif, 8));
			// Without ThumbNail the stored bytes come back unchanged and equal Shop.Gif.
			Assert.Equal(Shop.Gif, http.GetByteArrayAsync(Site.Root + "getImage.aspx?ID=" + ids[0]).Result);
		}

		/// A small SMTP listener: answers one client and returns the whole dialogue it sent.
		private static string ReceiveOneMail(TcpListener listener)
		{
			// Blocks until the site connects. The using closes the connection once the dialogue
			// ends.
			using var client = listener.AcceptTcpClient();
			var stream = client.GetStream();
			var reader = new StreamReader(stream, Encoding.ASCII);
			// SMTP lines end in CRLF. AutoFlush sends each reply at once, because the client waits
			// for it before sending its next command.
			var writer = new StreamWriter(stream, Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true };
			var seen = new StringBuilder();
			// The 220 greeting has to come first, since the client speaks only after it.
			writer.WriteLine("220 localhost");
			// data is true between DATA and the lone "." line. In that span the lines are message
			// content and get no reply.
			bool data = false;
			string line;
			while ((line = reader.ReadLine()) != null)
			{
				seen.AppendLine(line);
				// Inside the message only the terminating "." is answered, with 250, which returns
				// the client to command mode.
				if (data) { if (line == ".") { data = false; writer.WriteLine("250 queued"); } continue; }
				// Outside the message the first word decides the reply. DATA opens the message
				// with 354, QUIT ends the dialogue with 221, and anything else, such as HELO, MAIL
				// or RCPT, gets 250.
				string verb = line.Split(' ')[0].ToUpperInvariant();
				if (verb == "DATA") { data = true; writer.WriteLine("354 go on"); }
				else if (verb == "QUIT") { writer.WriteLine("221 bye"); break; }
				else writer.WriteLine("250 ok");
			}
			// Every line, commands and message content alike, is returned, so headers such as
			// Subject can be checked. A client that closes without QUIT also ends the loop.
			return seen.ToString();
		}
	}
}
