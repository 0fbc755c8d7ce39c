using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

namespace prjstart.Tests
{
	/// Steps the tests share, each taken through the pages as a user does.
	public static class Shop
	{
		/// A tiny GIF (1x1), as the product image upload takes it.
		public static readonly byte[] Gif = Convert.FromBase64String("R0lGODlhAQABAIAAAP///wAAACH5BAEAAAAALAAAAAABAAEAAAICRAEAOw==");

		/// A tiny JPEG (1x1).
		public static readonly byte[] Jpeg = Convert.FromBase64String("/9j/4AAQSkZJRgABAQAAAQABAAD/2wBDAAgGBgcGBQgHBwcJCQgKDBQNDAsLDBkSEw8UHRofHh0aHBwgJC4nICIsIxwcKDcpLDAxNDQ0Hyc5PTgyPC4zNDL/2wBDAQkJCQwLDBgNDRgyIRwhMjIyMjIyMjIyMjIyMjIyMjIyMjIyMjIyMjIyMjIyMjIyMjIyMjIyMjIyMjIyMjIyMjL/wAARCAABAAEDASIAAhEBAxEB/8QAHwAAAQUBAQEBAQEAAAAAAAAAAAECAwQFBgcICQoL/8QAtRAAAgEDAwIEAwUFBAQAAAF9AQIDAAQRBRIhMUEGE1FhByJxFDKBkaEII0KxwRVS0fAkM2JyggkKFhcYGRolJicoKSo0NTY3ODk6Q0RFRkdISUpTVFVWV1hZWmNkZWZnaGlqc3R1dnd4eXqDhIWGh4iJipKTlJWWl5iZmqKjpKWmp6ipqrKztLW2t7i5usLDxMXGx8jJytLT1NXW19jZ2uHi4+Tl5ufo6erx8vP09fb3+Pn6/8QAHwEAAwEBAQEBAQEBAQAAAAAAAAECAwQFBgcICQoL/8QAtREAAgECBAQDBAcFBAQAAQJ3AAECAxEEBSExBhJBUQdhcRMiMoEIFEKRobHBCSMzUvAVYnLRChYkNOEl8RcYGRomJygpKjU2Nzg5OkNERUZHSElKU1RVVldYWVpjZGVmZ2hpanN0dXZ3eHl6goOEhYaHiImKkpOUlZaXmJmaoqOkpaanqKmqsrO0tba3uLm6wsPExcbHyMnK0tPU1dbX2Nna4uPk5ebn6Onq8vP09fb3+Pn6/9oADAMBAAIRAxEAPwDi6KKK+ZP3E//Z");

		public static string Unique(string prefix) { return prefix + Guid.NewGuid().ToString("N").Substring(0, 8); }

		public static Browser Register(string name, string email, string password)
		{
			var b = new Browser();
			b.Get("register.aspx");
			b.Post("submit", new Dictionary<string, string> { ["Name"] = name, ["email"] = email, ["pass"] = password, ["confirmpassword"] = password });
			return b;
		}

		public static string Login(Browser b, string email, string password, bool remember = false)
		{
			b.Get("login.aspx");
			var fields = new Dictionary<string, string> { ["email"] = email, ["password"] = password };
			if (remember) fields["chkRemember"] = "on";
			return b.Post("LoginBtn", fields);
		}

		/// A new customer, registered and logged in; returns the browser, its e-mail in email.
		public static Browser Customer(out string email, Browser b = null)
		{
			email = Unique("c") + "@example.com";
			Register("Customer", email, "secret");
			b = b ?? new Browser();
			Login(b, email, "secret");
			return b;
		}

		/// A new user named admin, logged in on adminpage.aspx.
		public static Browser Admin(out string email)
		{
			email = Unique("admin") + "@example.com";
			var b = Register("admin", email, "adminpass");
			Login(b, email, "adminpass");
			Assert.EndsWith("adminpage.aspx", b.Url.AbsolutePath);
			return b;
		}

		public static string AddCategory(Browser admin, string name)
		{
			admin.Get("addcategories.aspx");
			admin.Post("Button1", new Dictionary<string, string> { ["txtCategoryName"] = name });
			return Regex.Match(admin.Url.Query, "ParentCode=(\\d+)").Groups[1].Value;
		}

		public static string AddSubcategory(Browser admin, string categoryId, string name)
		{
			admin.Get("addproductsubcategories.aspx");
			admin.Post("Button1", new Dictionary<string, string> { ["cmbCategoryName"] = categoryId, ["txtSubCategoryName"] = name });
			return Regex.Match(admin.Url.Query, "ParentCode=(\\d+)").Groups[1].Value;
		}

		/// Uploads the image (unless upload is false; the GIF unless image is given), picks category and subcategory, saves; returns the new product's id.
		public static string AddProduct(Browser admin, string categoryId, string subcategoryId, string name, string cost, string description = "A fine product", bool upload = true, string type = "image/gif", byte[] image = null)
		{
			admin.Get("WebForm3.aspx");
			if (upload) admin.Post("Submit1", file: ("File1", "product." + type.Substring(6), type, image ?? Gif));
			admin.Post(null, new Dictionary<string, string> { ["cmbCategoryName"] = categoryId }, eventTarget: "cmbCategoryName");
			admin.Post("cmdOK", new Dictionary<string, string> {
				["txtProductCode"] = "M-" + name, ["txtProductName"] = name, ["txtunitcost"] = cost,
				["txtproductdescripton"] = description, ["cmbSubCategoryName"] = subcategoryId, ["txtDateAdded"] = "14/Dec/2026" });
			return Regex.Match(admin.Url.Query, "ParentCode=(\\d+)").Groups[1].Value;
		}

		/// A new customer's order, paid by card, of a new product; returns the order number.
		public static string Order(string product, string cost, int quantity, out Browser customer, out string email)
		{
			return Buy(Catalogue(out _, out _, (product, cost))[0], quantity, out customer, out email);
		}

		/// A new customer's order, paid by card, of the given product; returns the order number.
		public static string Buy(string productId, int quantity, out Browser customer, out string email)
		{
			customer = Customer(out email);
			for (int i = 0; i < quantity; i++) customer.Get("addtocart.aspx?productID=" + productId);
			customer.Get("CheckOutpage.aspx");
			return Regex.Match(Pay(customer, "Visa", "4111111111111111"), "order number is (\\d+)").Groups[1].Value;
		}

		/// Pays on CheckOutpage.aspx with the given card; returns the page's answer.
		public static string Pay(Browser b, string card, string number)
		{
			return b.Post("Button1", new Dictionary<string, string> { ["cmbCard"] = card, ["txtCardNumber"] = number });
		}

		/// A category with one subcategory holding the given products; returns their ids.
		public static string[] Catalogue(out string categoryId, out string subcategoryId, params (string Name, string Cost)[] products)
		{
			var admin = Admin(out _);
			categoryId = AddCategory(admin, Unique("Category"));
			subcategoryId = AddSubcategory(admin, categoryId, Unique("Brand"));
			var ids = new string[products.Length];
			for (int i = 0; i < products.Length; i++)
				ids[i] = AddProduct(admin, categoryId, subcategoryId, products[i].Name, products[i].Cost);
			return ids;
		}
	}
}
