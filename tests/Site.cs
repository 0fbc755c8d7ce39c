/*
 * Runs the application once for all test classes in the "site" collection. Browser plays a
 * visitor, keeping cookies, the last page's HTML and that page's final address. Every Browser
 * request replaces Html and Url, and Post builds its fields from the last page. So a Post must
 * follow a Get or Post of the page that holds the form.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

namespace prjstart.Tests
{
	/// Starts the site once for the whole run, as the README's start command does, on a fresh database.
	public sealed class Site : IDisposable
	{
		/// <summary>
		/// Browser resolves every relative path against this root. It ends in a slash so that page
		/// names are appended to it.
		/// </summary>
		public const string Root = "http://localhost/prjstart/";
		/// <summary>
		/// Found once, by walking up from the test binaries to the folder that holds start.sh.
		/// </summary>
		public static readonly string Repo = FindRepo();
		private readonly Process process;
		/// <summary>
		/// A new file name for each run gives every run its own database file, which Dispose
		/// deletes.
		/// </summary>
		private readonly string database = Path.Combine(Path.GetTempPath(), "prjstart-test-" + Guid.NewGuid().ToString("N") + ".db");

		public Site()
		{
			var start = new ProcessStartInfo("bash", "start.sh") { WorkingDirectory = Repo, RedirectStandardOutput = true, RedirectStandardError = true };
			// start.sh receives the database file through PRJSTART_DB.
			start.Environment["PRJSTART_DB"] = database;
			start.Environment["PRJSTART_MAIL_SINK"] = "0";
			process = Process.Start(start);
			// Standard error is copied to the test output asynchronously, so unread error output
			// cannot stall the server.
			process.ErrorDataReceived += (s, e) => { if (e.Data != null) Console.Error.WriteLine(e.Data); };
			process.BeginErrorReadLine();
			string line;
			// Blocks until the ready line appears on standard output. A null line means the script
			// exited first.
			while ((line = process.StandardOutput.ReadLine()) != null && !line.StartsWith("prjstart is running")) { }
			if (line == null) throw new InvalidOperationException("start.sh ended before the site was up");
		}

		public void Dispose()
		{
			// Kill(true) ends the whole process tree, so the server the script started stops as
			// well.
			process.Kill(true);
			process.WaitForExit();
			// The database is deleted only after the process has exited and released it.
			File.Delete(database);
		}

		private static string FindRepo()
		{
			var dir = new DirectoryInfo(AppContext.BaseDirectory);
			while (!File.Exists(Path.Combine(dir.FullName, "start.sh"))) dir = dir.Parent;
			return dir.FullName;
		}
	}

	/// <summary>
	/// xUnit creates one Site for every class marked [Collection("site")], disposes it after the
	/// last of them, and runs those classes one at a time.
	/// </summary>
	[CollectionDefinition("site")]
	public class SiteCollection : ICollectionFixture<Site> { }

	/// A browser's view of the site: keeps cookies, follows redirects, posts a page's form back.
	public class Browser
	{
		private readonly HttpClient http;
		/// <summary>
		/// Shared with the handler, so cookies the site sets are kept and sent on every later
		/// request. Tests can also add or read cookies here directly.
		/// </summary>
		public readonly CookieContainer Cookies = new CookieContainer();
		/// <summary>
		/// The body of the last response, empty until the first request.
		/// </summary>
		public string Html = "";
		/// <summary>
		/// The address of the last response after any redirects. It is used to resolve the form's
		/// action.
		/// </summary>
		public Uri Url;

		public Browser()
		{
			// The handler follows redirects by default, which is why Url and Html describe the
			// final page.
			http = new HttpClient(new HttpClientHandler { CookieContainer = Cookies });
		}

		public string Get(string path)
		{
			// Relative paths resolve against Site.Root, and an absolute URL passes through
			// unchanged.
			return Send(new HttpRequestMessage(HttpMethod.Get, new Uri(new Uri(Site.Root), path)));
		}

		/// Posts the form back with its current fields, the given changes (null removes a field) and
		/// the clicked button; eventTarget stands for an AutoPostBack control, file for an upload.
		public string Post(string button, Dictionary<string, string> changes = null, string eventTarget = null,
			(string Field, string Name, string Type, byte[] Bytes)? file = null)
		{
			var fields = Fields();
			foreach (var c in changes ?? new Dictionary<string, string>())
				if (c.Value == null) fields.Remove(c.Key); else fields[c.Key] = c.Value;
			// ASP.NET reads __EVENTTARGET to raise the event of the AutoPostBack control.
			if (eventTarget != null) fields["__EVENTTARGET"] = eventTarget;
			if (button != null)
			{
				var input = Tag(button);
				// As a browser does, an image button is posted as its name with .x and .y click
				// coordinates, and any other button as its name and caption. ASP.NET uses these to
				// tell which button was clicked.
				if (Attr(input, "type") == "image") { fields[button + ".x"] = "1"; fields[button + ".y"] = "1"; }
				else fields[button] = Attr(input, "value") ?? "";
			}
			// The form's action is HTML-decoded and resolved against the current page's address.
			// With no form the match is empty, and the post goes to the current page.
			var action = WebUtility.HtmlDecode(Regex.Match(Html, "<form[^>]*action=\"([^\"]*)\"").Groups[1].Value);
			HttpContent content;
			if (file == null)
				content = new FormUrlEncodedContent(fields);
			else
			{
				// With a file, every field becomes a multipart part. The file goes as its own
				// part, with the given content type and file name.
				var multipart = new MultipartFormDataContent();
				foreach (var f in fields) multipart.Add(new StringContent(f.Value), f.Key);
				var bytes = new ByteArrayContent(file.Value.Bytes);
				bytes.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue(file.Value.Type);
				multipart.Add(bytes, file.Value.Field, file.Value.Name);
				content = multipart;
			}
			return Send(new HttpRequestMessage(HttpMethod.Post, new Uri(Url, action)) { Content = content });
		}

		/// The same browser opened again: only the cookies that outlive the browser session remain.
		public Browser Reopened()
		{
			var b = new Browser();
			// Session cookies carry no expiry, which leaves Expires at DateTime.MinValue, so only
			// persistent cookies are copied.
			foreach (Cookie c in Cookies.GetAllCookies()) if (c.Expires != DateTime.MinValue) b.Cookies.Add(c);
			return b;
		}

		/// The input tag of the given name, as the page rendered it.
		public string Tag(string name)
		{
			// Regex.Escape keeps characters such as the $ in ASP.NET control names literal. The
			// first matching input is returned.
			return Regex.Match(Html, "<input[^>]*name=\"" + Regex.Escape(name) + "\"[^>]*>").Value;
		}

		/// The values a browser would send for the page's form, before any change.
		public Dictionary<string, string> Fields()
		{
			var fields = new Dictionary<string, string>();
			foreach (Match m in Regex.Matches(Html, "<input[^>]*>"))
			{
				string name = Attr(m.Value, "name"), type = Attr(m.Value, "type") ?? "text";
				// Buttons and file inputs are left out, because a browser sends only the clicked
				// button and Post adds it.
				if (name == null || type == "submit" || type == "image" || type == "button" || type == "file") continue;
				// Unchecked checkboxes and radio buttons are not sent.
				if ((type == "checkbox" || type == "radio") && !m.Value.Contains("checked")) continue;
				// A checked checkbox without a value sends on, as browsers do.
				fields[name] = Attr(m.Value, "value") ?? (type == "checkbox" ? "on" : "");
			}
			foreach (Match m in Regex.Matches(Html, "<select[^>]*>(.*?)</select>", RegexOptions.Singleline))
			{
				var options = Regex.Matches(m.Groups[1].Value, "<option[^>]*>").Select(o => o.Value).ToList();
				// A select sends its selected option, or its first option when none is marked.
				var chosen = options.FirstOrDefault(o => o.Contains("selected")) ?? options.FirstOrDefault();
				if (chosen != null) fields[Attr(m.Value, "name")] = Attr(chosen, "value");
			}
			// The line break right after <textarea> is not part of the value, so it is trimmed
			// before decoding.
			foreach (Match m in Regex.Matches(Html, "<textarea[^>]*>(.*?)</textarea>", RegexOptions.Singleline))
				fields[Attr(m.Value, "name")] = WebUtility.HtmlDecode(m.Groups[1].Value.TrimStart('\r', '\n'));
			return fields;
		}

		private static string Attr(string tag, string name)
		{
			// Requiring whitespace before the attribute name stops "name" from matching inside
			// another attribute such as data-name. A missing attribute gives null.
			var m = Regex.Match(tag, "\\s" + name + "=\"([^\"]*)\"");
			return m.Success ? WebUtility.HtmlDecode(m.Groups[1].Value) : null;
		}

		private string Send(HttpRequestMessage request)
		{
			var response = http.Send(request);
			// After redirects, RequestMessage is the last request made, so Url holds the final
			// address.
			Url = response.RequestMessage.RequestUri;
			Html = response.Content.ReadAsStringAsync().Result;
			return Html;
		}
	}
}
