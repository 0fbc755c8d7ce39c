/*
 * Follows a customer through the shop: browsing from the home page, searching, the cart, checkout
 * with its card checks, and the account's order history. Products come from Shop.Catalogue with
 * unique names and chosen prices. The private helpers read quantities and control-name prefixes
 * straight from the rendered HTML, because ASP.NET prefixes control names with those of their
 * containers.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace prjstart.Tests
{
	[Collection("site")]
	public class ShoppingTests
	{
		[Fact]
		public void BrowseFromHomeToProductDetails()
		{
			string name = Shop.Unique("Phone");
			var ids = Shop.Catalogue(out string categoryId, out string subId, (name, "999"));
			var b = Shop.Customer(out _);
			b.Get("default.aspx");
			Assert.Contains("productdetails.aspx?productID=" + ids[0], b.Html);
			// Exactly one Our pick block must exist, and its first cell must begin with a link to
			// a product.
			Assert.Single(Regex.Matches(b.Html, "<h3>Our pick</h3>\\s*<table[^>]*>\\s*<tr>\\s*<td>\\s*<a href='productdetails.aspx\\?productID=\\d+'"));
			// The selection number that the home page puts on the category link is read and
			// reused, so the brands page is reached exactly as the link would reach it.
			string index = Regex.Match(b.Html, "brands.aspx\\?CategoryID=" + categoryId + "&selection=(\\d+)").Groups[1].Value;

			b.Get("brands.aspx?CategoryID=" + categoryId + "&selection=" + index);
			// The brand link for the new subcategory is followed exactly as the page wrote it.
			b.Get(Regex.Match(b.Html, "othermobiles.aspx\\?brandID=" + subId).Value);
			Assert.Contains(name, b.Html);
			b.Get("productdetails.aspx?productID=" + ids[0]);
			// Details show the name, the M- prefixed name, the price, a description and the notice
			// that there are no reviews yet.
			foreach (var shown in new[] { name, "M-" + name, "999", "A fine product", "There are no reviews for this product as yet" })
				Assert.Contains(shown, b.Html);
		}

		[Fact]
		public void SearchFromTheHeader()
		{
			string name = Shop.Unique("Searchable");
			Shop.Catalogue(out _, out _, (name, "10"));
			var b = new Browser();
			b.Get("login.aspx");
			b.Get("brands.aspx?CategoryID=0");
			// The search box and button sit in a header control whose prefix is read from the
			// page. Searching with the name minus its first three characters must still find
			// exactly this product.
			b.Post(HeaderPrefix(b.Html) + "cmdGo", new Dictionary<string, string> { [HeaderPrefix(b.Html) + "txtSearch"] = name.Substring(3) });
			Assert.Contains("1 results found", b.Html);
			Assert.Contains(name, b.Html);
			// A search that matches nothing shows the not-found notice.
			b.Post(HeaderPrefix(b.Html) + "cmdGo", new Dictionary<string, string> { [HeaderPrefix(b.Html) + "txtSearch"] = "no such thing" });
			Assert.Contains("Sorry Results not found", b.Html);
			// Opened directly with no search, the results page still renders its results-count
			// text.
			Assert.Contains("results found", new Browser().Get("searchresults.aspx"));
		}

		[Fact]
		public void CartAddsChangesRemovesAndFollowsTheLogin()
		{
			var ids = Shop.Catalogue(out _, out _, (Shop.Unique("A"), "100"), (Shop.Unique("B"), "30"));
			var b = new Browser();
			b.Get("addtocart.aspx?productID=" + ids[0]);
			b.Get("addtocart.aspx?productID=" + ids[1]);
			b.Get("addtocart.aspx?productID=" + ids[1]);
			// One A at 100 and two B at 30 make 100 + 2 × 30 = 160. Adding B twice raises its
			// quantity instead of adding a second line.
			Assert.Contains("Grand Total  Rs 160", b.Html);
			Assert.Equal(new[] { "1", "2" }, Quantities(b));

			// Logging in with the same browser keeps the anonymous cart, so the total is
			// unchanged.
			Shop.Customer(out _, b);
			b.Get("ShoppingCart1.aspx");
			Assert.Contains("Grand Total  Rs 160", b.Html);
			// The full names of the quantity boxes, with their row prefixes, are read in page
			// order.
			var names = Regex.Matches(b.Html, "name=\"([^\"]*txtQuantity)\"").Select(m => m.Groups[1].Value).ToList();
			// Setting A's quantity to 3 gives 3 × 100 + 2 × 30 = 360.
			b.Post("cmdUpdate", new Dictionary<string, string> { [names[0]] = "3" });
			Assert.Contains("Grand Total  Rs 360", b.Html);
			// Each row's remove checkbox shares its quantity box's prefix. Ticking B's box leaves
			// 3 × 100 = 300, with only A's quantity remaining.
			b.Post("cmdUpdate", new Dictionary<string, string> { [names[1].Replace("txtQuantity", "chkRemove")] = "on" });
			Assert.Contains("Grand Total  Rs 300", b.Html);
			Assert.Equal(new[] { "3" }, Quantities(b));
		}

		[Fact]
		public void CartCookieNamingACustomerGetsANewCart()
		{
			var ids = Shop.Catalogue(out _, out _, (Shop.Unique("Kept"), "10"));
			var admin = Shop.Admin(out _);
			// The number in the admin's change-password link is used as the value of the cart
			// cookie.
			string id = Regex.Match(admin.Html, "changepassword.aspx\\?identity=(\\d+)").Groups[1].Value;
			admin.Get("addtocart.aspx?productID=" + ids[0]);
			Assert.Contains("Grand Total  Rs 10", admin.Html);
			var b = new Browser();
			// A fresh browser given that number as its vijaycookie sees an empty cart, not the
			// admin's cart.
			b.Cookies.Add(new System.Uri(Site.Root), new System.Net.Cookie("vijaycookie", id));
			Assert.Contains("You have no items in your cart", b.Get("ShoppingCart1.aspx"));
		}

		[Fact]
		public void CartFollowsTheVisitorThroughRegisteringToCheckout()
		{
			var ids = Shop.Catalogue(out _, out _, (Shop.Unique("New"), "45"));
			var b = new Browser();
			b.Get("addtocart.aspx?productID=" + ids[0]);
			b.Get("register.aspx");
			b.Post("submit", new Dictionary<string, string> { ["Name"] = "Newcomer", ["email"] = Shop.Unique("n") + "@example.com", ["pass"] = "pw", ["confirmpassword"] = "pw" });
			// The cart filled before registering is still there after registration.
			b.Get("ShoppingCart1.aspx");
			Assert.Contains("Grand Total  Rs 45", b.Html);
			b.Get("CheckOutpage.aspx");
			Assert.Matches("Your order number is \\d+", Shop.Pay(b, "Visa", "4111111111111111"));
		}

		[Fact]
		public void CheckoutPlacesTheOrderOnlyWithAValidCard()
		{
			var ids = Shop.Catalogue(out _, out _, (Shop.Unique("Paid"), "75"));
			var b = Shop.Customer(out _);
			b.Get("addtocart.aspx?productID=" + ids[0]);
			b.Post("cmdCheckOut");
			Assert.EndsWith("CheckOutpage.aspx", b.Url.AbsolutePath);
			// A number that fails validation cancels the order, and the valid number that follows
			// places it.
			Assert.Contains("Order cancelled.Card not validated", Shop.Pay(b, "Visa", "4111111111111112"));
			Assert.Matches("Card validated.Thank you for purchasing .Your order number is \\d+", Shop.Pay(b, "Visa", "4111111111111111"));
			b.Get("ShoppingCart1.aspx");
			// A placed order empties the cart.
			Assert.Contains("You have no items in your cart", b.Html);
		}

		[Theory]
		[InlineData("MasterCard", "5500000000000004", true)]
		[InlineData("MasterCard", "550000000000004", false)]   // 15 digits
		[InlineData("MasterCard", "4500000000000000", false)]  // first digit not 5
		[InlineData("MasterCard", "5000000000000009", false)]  // second digit 0
		[InlineData("MasterCard", "5600000000000003", false)]  // second digit above 5
		[InlineData("AmericanExpress", "378282246310005", true)]
		[InlineData("AmericanExpress", "3782822463100050", false)] // 16 digits
		[InlineData("AmericanExpress", "358282246310005", false)]  // second digit not 4 or 7
		[InlineData("Visa", "4222222222222", true)]            // 13 digits
		[InlineData("Visa", "5111111111111118", false)]        // first digit not 4
		[InlineData("Visa", "41111111111111", false)]          // 14 digits
		[InlineData("Visa", "4111 1111 1111 1111", true)]      // spaces are skipped
		[InlineData("Visa", "41111111111111111", false)]       // 17 digits
		public void CardRules(string card, string number, bool valid)
		{
			// All rows share one customer and one product. Each row adds the product again,
			// because an accepted payment leaves the cart empty.
			var (b, product) = cardBuyer.Value;
			b.Get("addtocart.aspx?productID=" + product);
			b.Get("CheckOutpage.aspx");
			Assert.Contains(valid ? "Card validated" : "Order cancelled", Shop.Pay(b, card, number));
		}

		[Fact]
		public void AccountListsTheOrderAndItsDetails()
		{
			string name = Shop.Unique("Ordered");
			string order = Shop.Order(name, "40", 2, out Browser b, out _);

			b.Get("Account.aspx");
			Assert.Contains("orderdetails.aspx?OrderID=" + order, b.Html);
			// Two units at 40 give the order total of 80 listed on the account page.
			Assert.Contains("80", b.Html);
			b.Get("orderdetails.aspx?OrderID=" + order);
			foreach (var shown in new[] { name, "Your Order Number is " + order, "Date you ordered was", "Order would be shipped on", "Total Outlay was worth" })
				Assert.Contains(shown, b.Html);
			// An unknown order id and another customer's order both show Order not found!
			Assert.Contains("Order not found!", b.Get("orderdetails.aspx?OrderID=999999"));
			Assert.Contains("Order not found!", Shop.Customer(out _).Get("orderdetails.aspx?OrderID=" + order));
		}

		/// <summary>
		/// Created on first use and kept for every CardRules row, so the theory registers only one
		/// customer and one product for the whole run.
		/// </summary>
		private static readonly System.Lazy<(Browser, string)> cardBuyer = new System.Lazy<(Browser, string)>(() =>
			(Shop.Customer(out _), Shop.Catalogue(out _, out _, (Shop.Unique("Card"), "5"))[0]));

		private static string[] Quantities(Browser b)
		{
			// Relies on value coming before name in the rendered quantity input. Returns the
			// quantities in page order.
			return Regex.Matches(b.Html, "<input[^>]*value=\"(\\d+)\"[^>]*name=\"[^\"]*txtQuantity\"").Select(m => m.Groups[1].Value).ToArray();
		}

		private static string HeaderPrefix(string html)
		{
			// Returns the part of the name before txtSearch, or an empty string when the page has
			// no search box.
			return Regex.Match(html, "name=\"([^\"]*)txtSearch\"").Groups[1].Value;
		}
	}
}
