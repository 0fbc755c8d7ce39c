/*
 * Drives the login, registration and account pages through Browser against the one shared running
 * site, and checks the messages and redirects a visitor sees. Each test builds its own browsers.
 * Values that must not clash with other tests, such as emails, are built with Shop.Unique.
 */
using System.Collections.Generic;
using Xunit;

namespace prjstart.Tests
{
	/// <summary>
	/// The "site" collection gives every test class the same running Site and keeps these tests
	/// from running in parallel with one another.
	/// </summary>
	[Collection("site")]
	public class AccountTests
	{
		[Fact]
		public void LoginWithEmptyFieldsShowsBothMessages()
		{
			var b = new Browser();
			b.Get("login.aspx");
			var html = b.Post("LoginBtn");
			// An empty post produces a single ShowMessage call that lists both missing fields,
			// with the escaped \n separators as they are rendered into the script.
			Assert.Contains("ShowMessage(' The following errors occured:\\n Please enter the email Id.\\nPlease enter the password.\\n')", html);
		}

		[Fact]
		public void RegisterWithDifferentPasswordsIsRefused()
		{
			var b = new Browser();
			b.Get("register.aspx");
			var html = b.Post("submit", new Dictionary<string, string> { ["Name"] = "someone", ["email"] = "someone@example.com", ["pass"] = "one", ["confirmpassword"] = "two" });
			Assert.Contains("Both passwords should be same.", html);
			// A refused registration leaves the visitor on register.aspx instead of redirecting
			// onward.
			Assert.EndsWith("register.aspx", b.Url.AbsolutePath);
		}

		[Fact]
		public void RegisterShowsTheDetailsAndRefusesTheSameUserAgain()
		{
			string email = Shop.Unique("r") + "@example.com";
			var b = Shop.Register("Rita Rao", email, "pa55word");
			Assert.EndsWith("registersuccessful.aspx", b.Url.AbsolutePath);
			Assert.Contains("Rita Rao", b.Html);
			Assert.Contains(email, b.Html);
			Assert.Contains("pa55word", b.Html);

			// Registering the same name and email a second time must be refused, and the visitor
			// stays on the form.
			var again = Shop.Register("Rita Rao", email, "pa55word");
			Assert.Contains("the username or email id has already been taken", again.Html);
			Assert.EndsWith("register.aspx", again.Url.AbsolutePath);
		}

		[Fact]
		public void LoginGreetsTheCustomerAndRefusesAWrongPassword()
		{
			string email = Shop.Unique("l") + "@example.com";
			Shop.Register("Lalit", email, "right");
			var b = new Browser();
			Assert.Contains("You Don't seem to be registered", Shop.Login(b, email, "wrong"));
			Assert.Contains(" Hi Lalit ready to go on a Shopping spree??", Shop.Login(b, email, "right", remember: true));
			Assert.EndsWith("default.aspx", b.Url.AbsolutePath);
			// Ticking remember gives the fullname cookie an expiry more than 27 days ahead, which
			// makes it a persistent cookie.
			Assert.True(b.Cookies.GetCookies(new System.Uri(Site.Root))["fullname"].Expires > System.DateTime.Now.AddDays(27));
			// Reopened keeps only persistent cookies, so the greeting here shows that the
			// remembered login alone carries the customer.
			Assert.Contains("ready to go on a Shopping spree??", b.Reopened().Get("default.aspx"));
		}

		[Fact]
		public void AdminLandsOnTheAdminPage()
		{
			var admin = Shop.Admin(out string email);
			Assert.Contains("Welcome admin", admin.Html);
			// Logging in again with remember set is what lets the admin's cookies outlive the
			// browser for the reopened check below.
			Shop.Login(admin, email, "adminpass", remember: true);
			Assert.Contains("Add category", admin.Reopened().Get("adminpage.aspx"));
		}

		[Fact]
		public void AnonymousVisitorIsSentToLogin()
		{
			var b = new Browser();
			b.Get("Account.aspx");
			Assert.EndsWith("login.aspx", b.Url.AbsolutePath);
		}
	}
}
