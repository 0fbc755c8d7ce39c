/*
 * Exercises the admin pages as an admin logged in through Shop.Admin: categories, subcategories,
 * products, the date picker, changing the password and the sales report. The add pages share one
 * pattern. An empty or incomplete post returns a script message. A successful save redirects with
 * Mode=Edit and shows the saved values in disabled inputs. cmdnew returns to Mode=Add with an
 * empty form.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

namespace prjstart.Tests
{
	[Collection("site")]
	public class AdminTests
	{
		[Fact]
		public void AddCategoryShowsItSavedAndRefusesAnEmptyName()
		{
			var admin = Shop.Admin(out _);
			admin.Get("addcategories.aspx");
			// Posting without a name yields the error script.
			Assert.Contains("ShowMessage('The following error/s occured:\\nPlease enter the category name')", admin.Post("Button1"));

			string name = Shop.Unique("Mobiles");
			Shop.AddCategory(admin, name);
			Assert.Contains("Mode=Edit", admin.Url.Query);
			Assert.Contains("value=\"" + name + "\"", admin.Tag("txtCategoryName"));
			Assert.Contains("disabled", admin.Tag("txtCategoryName"));
			admin.Post("cmdnew");
			Assert.Contains("Mode=Add", admin.Url.Query);
			// The new form no longer shows the saved name anywhere in the page.
			Assert.DoesNotContain(name, admin.Html);
		}

		[Fact]
		public void AddSubcategoryUnderACategory()
		{
			var admin = Shop.Admin(out _);
			string category = Shop.Unique("Cameras");
			string categoryId = Shop.AddCategory(admin, category);
			admin.Get("addproductsubcategories.aspx");
			// The subcategory page offers the new category in its dropdown, keyed by the id that
			// Shop.AddCategory returned.
			Assert.Contains("<option value=\"" + categoryId + "\">" + category + "</option>", admin.Html);

			string name = Shop.Unique("Brand");
			Shop.AddSubcategory(admin, categoryId, name);
			Assert.Contains("Mode=Edit", admin.Url.Query);
			Assert.Matches("<option selected=\"selected\" value=\"" + categoryId + "\">", admin.Html);
			Assert.Contains("value=\"" + name + "\"", admin.Tag("txtSubCategoryName"));
		}

		[Fact]
		public void AddProductWithItsImageAndDate()
		{
			var admin = Shop.Admin(out _);
			string categoryId = Shop.AddCategory(admin, Shop.Unique("Watches"));
			string subId = Shop.AddSubcategory(admin, categoryId, Shop.Unique("Brand"));
			// The first two attempts, one with no upload and one declaring image/png, both come
			// back to the form with its callme() script and no ParentCode in the address, so
			// neither redirected to a saved product.
			Shop.AddProduct(admin, categoryId, subId, "None", "10", upload: false);
			Assert.Contains("<script>callme();</script>", admin.Html);
			Assert.DoesNotContain("ParentCode", admin.Url.Query);
			Shop.AddProduct(admin, categoryId, subId, "Mislabelled", "10", type: "image/png");
			Assert.Contains("<script>callme();</script>", admin.Html);
			Assert.DoesNotContain("ParentCode", admin.Url.Query);
			// With both dropdowns left on ---Select--- the save itself fails, and the page says
			// so.
			Shop.AddProduct(admin, "---Select---", "---Select---", "Unsorted", "10");
			Assert.Contains("Saving the product failed", admin.Html);
			admin.Get("WebForm3.aspx");
			// Uploading through Submit1 alone shows the file name. The cmdOK that follows, with
			// the text fields still empty, lists all three missing fields in one callerr message.
			admin.Post("Submit1", file: ("File1", "watch.gif", "image/gif", Shop.Gif));
			Assert.Contains("watch.gif", admin.Html);
			Assert.Contains("callerr('Please enter the product code.\\nPlease enter the product name.\\nPlease enter the unit cost.\\n')", admin.Post("cmdOK"));

			string id = Shop.AddProduct(admin, categoryId, subId, "Chrono", "1500", type: "image/jpeg", image: Shop.Jpeg);
			// A successful save returns the new product's numeric id. The form then shows the
			// product read-only, with its subcategory selected.
			Assert.Matches("^\\d+$", id);
			Assert.Contains("value=\"Chrono\"", admin.Tag("txtProductName"));
			Assert.Contains("disabled", admin.Tag("txtProductName"));
			Assert.Matches("value=\"[^\"]*14[^\"]*2026", admin.Tag("txtDateAdded"));
			Assert.Contains("<option selected=\"selected\" value=\"" + subId + "\">", admin.Html);
		}

		[Fact]
		public void DatePickerReturnsTheChosenDate()
		{
			var admin = Shop.Admin(out _);
			admin.Get("WebForm3.aspx");
			// ImageButton1 answers with a script that opens the picker for txtDateAdded.
			Assert.Contains("CallDatePopup('txtDateAdded','200','290')", admin.Post("ImageButton1"));
			admin.Get("normevex/Parent.aspx");
			var fifth = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 5);
			// A Calendar day-selection postback carries the day as a count of days from the
			// control's base date, which is the value computed here. The 5th is used because it
			// exists in every month.
			string day = ((int)(fifth - new DateTime(2000, 1, 1)).TotalDays).ToString();
			admin.Post(null, new Dictionary<string, string> { ["__EVENTARGUMENT"] = day }, eventTarget: "myCalendar");
			// The picker writes the chosen day back into its opener's field in dd/MMM/yyyy form.
			// The expected text is formatted with the invariant culture so that the month names
			// match.
			Assert.Contains("opener.dateField).value='" + fifth.ToString("dd/MMM/yyyy", System.Globalization.CultureInfo.InvariantCulture) + "'", admin.Html);
		}

		[Fact]
		public void ChangePasswordStoresTheNewOne()
		{
			var admin = Shop.Admin(out string email);
			// The change-password link carries the admin's identity number. It is HTML-decoded
			// because the href may hold entities.
			string link = System.Net.WebUtility.HtmlDecode(Regex.Match(admin.Html, "href=\"(changepassword.aspx\\?identity=\\d+)\"").Groups[1].Value);
			admin.Get(link);
			// Mismatched entries are answered with the ShowMessg() script.
			Assert.Contains("ShowMessg()", admin.Post("cmdChange", new Dictionary<string, string> { ["txtPassword"] = "new1", ["txtConfirm"] = "new2" }));
			admin.Post("cmdChange", new Dictionary<string, string> { ["txtPassword"] = "newpass", ["txtConfirm"] = "newpass" });
			Assert.Contains("Password Changed", admin.Html);

			// After the change the old password no longer logs in, while the new one leads
			// straight to adminpage.aspx.
			Assert.Contains("You Don't seem to be registered", Shop.Login(new Browser(), email, "adminpass"));
			var again = new Browser();
			Shop.Login(again, email, "newpass");
			Assert.EndsWith("adminpage.aspx", again.Url.AbsolutePath);
		}

		[Fact]
		public void SalesReportIsStoredAsPdf()
		{
			string name = Shop.Unique("Reported");
			string product = Shop.Catalogue(out _, out _, (name, "250"))[0];
			// Two orders, of 1 and 2 units at 250 each, should give a single report row of 3 units
			// worth 750.
			Shop.Buy(product, 1, out _, out _);
			Shop.Buy(product, 2, out _, out _);

			var admin = Shop.Admin(out _);
			admin.Get("DispReport.aspx");
			string report = Path.Combine(Site.Repo, "c:\\finalreport\\salesreport" + DateTime.Now.ToString("MMddyyyy") + ".pdf");
			// Removing any report already written today makes sure the file read below comes from
			// this run.
			if (File.Exists(report)) File.Delete(report);
			Directory.CreateDirectory(report); // a folder in its place: the report can't be written
			// The blocking folder is removed in finally even if the assertion fails, so the next
			// generation can write the real file.
			try { Assert.Contains("Some error in generating the report", admin.Post("cmdGenerate")); }
			finally { Directory.Delete(report); }
			Assert.Contains("Report successfully stored", admin.Post("cmdGenerate"));
			string pdf = File.ReadAllText(report);
			// The stored file must begin with the PDF header.
			Assert.StartsWith("%PDF-", pdf);
			Assert.Contains(name + "  |  3  |  750", pdf); // both orders in one row
		}

	}
}
