/*
 * Lets a user recommend the product in the productid and productname parameters to a friend. Every
 * load, postbacks included, stores the product id in Session["prdid"], shows the mail server from
 * configuration and rebuilds the message text from the sender's name plus an absolute link to the
 * product. cmdRecommend validates the fields, sends the message through System.Web.Mail to that
 * server and redirects to emailsuccessful.aspx. Button1 returns to the product page using the
 * stored id.
 */
using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Web.Mail;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace prjstart
{
	/// <summary>
	/// Summary description for Email.
	/// </summary>
	public class Email : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.TextBox txtFrom;
		protected System.Web.UI.WebControls.TextBox txtTo;
		protected System.Web.UI.WebControls.TextBox txtSubject;
		protected System.Web.UI.WebControls.TextBox txtMessage;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.Label Label7;
		protected System.Web.UI.WebControls.Label Label8;
		protected System.Web.UI.WebControls.Label lblTitle;
		protected System.Web.UI.WebControls.Label lblProductName;
		protected System.Web.UI.WebControls.Button cmdRecommend;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.TextBox txtYourName;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.TextBox txtMailServer;


		private void Page_Load(object sender, System.EventArgs e)
		{
			// Put user code to initialize the page here
			
			
		    string strProductName = Convert.ToString(Request.Params["productname"]);
			string intProductId = Convert.ToString(Request.Params["productid"]);
			
			// emailsuccessful.aspx and Button1 read this value back to return to the product.
			Session["prdid"]=intProductId;
			// The product name comes from the request, so it is HTML-encoded before it goes into
			// the label.
			lblProductName.Text = "Thanks for recommending "+Server.HtmlEncode(strProductName)+" to your friend";
			lblTitle.Text = "                   The Recommend to a friend page allows you to send album/book/Jewellery recommendations to your friends and relatives (All fields with * are mandatory to add a new friend).Once you complete either of these, you can click the Recommend button to confirm your selection";
			txtMailServer.Text = System.Configuration.ConfigurationSettings.AppSettings["MailServer"];
			// Resolves relative to the current URL: for .../prjstart/email.aspx?productid=12 this
			// gives .../prjstart/productdetails.aspx?productId=12.
			string strlink=new Uri(Request.Url, "productdetails.aspx?productId=" + intProductId).ToString();
			string strMessage = "Greetings!! From Emall .Your friend  "+txtYourName.Text+" has sent you the the following link.Please do visit the site for we have a vareity of things in store for you";
			// Load runs before click handlers, so on a postback this overwrites any edit to
			// txtMessage and picks up the name just typed into txtYourName; the generated text is
			// what cmdRecommend sends.
			txtMessage.Text=strMessage+" "+strlink;
			
		}

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.cmdRecommend.Click += new System.EventHandler(this.cmdRecommend_Click);
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion


		private void cmdRecommend_Click(object sender, System.EventArgs e)
		{
			string strTo;
			string strFrom;
			string strSubject;
			string strMessage;
			string strMailServer;

			
				if (validation())
				{
				
				try
				{
				    
					strTo = txtTo.Text.Trim();
					strFrom = txtFrom.Text.Trim();
					strSubject = txtSubject.Text.Trim();
					strMessage = txtMessage.Text.Trim();
					// The server name is read back from the text box, which Page_Load has just
					// reset to the configured value.
					strMailServer = txtMailServer.Text.Trim();
					//using mail message for sending email
					MailMessage message = new MailMessage();
					message.From = strFrom;
					message.To = strTo;
					message.Subject = strSubject;
					message.Body = strMessage;
					SmtpMail.SmtpServer = strMailServer;
					SmtpMail.Send(message);
					Response.Redirect("emailsuccessful.aspx");
				}
				catch (Exception ex)
				{
					// Any send failure writes the exception message straight into the response
					// instead of redirecting.
					Response.Write(ex.Message);
				}
			}
			
		}

		private bool validation()
		{
			
			bool ok = true;
			string errormessage = "";
			
			// validating name 
			if (txtYourName.Text.CompareTo("") == 0)
			{
				// The doubled backslash leaves a literal \n in the text, which becomes a line
				// break once placed in the script string.
				errormessage ="Please enter your name.\\n";
				ok = false;
			}
			
			
			// validating sender email id
			if (txtFrom.Text.CompareTo("") == 0)
			{
				errormessage += "Please enter your email ID.\\n";
				ok = false;
			}
						
			
            // validating subject

			if (txtSubject.Text.CompareTo("") == 0)
			{
				errormessage +="Please enter your subject.\\n";
				ok = false;
			}
			

			// validating friend's email id
           
			if (txtTo.Text.CompareTo("") == 0)
			{
				errormessage += "Please enter your freinds email id.\\n";
				ok = false;
			}
			
			// These scripts run on the client after the page renders, so the results of fortoemail
			// and forfromemail do not affect the value returned here.
			if(txtTo.Text.CompareTo("") == 1)
   	             RegisterStartupScript("email", "<script>fortoemail();</script>");
			
			if(txtFrom.Text.CompareTo("") == 1)
   	             RegisterStartupScript("emailfrom", "<script>forfromemail();</script>");

			
			// All accumulated messages go into one open(...) call as a single-quoted script
			// string.
			if (errormessage.CompareTo("") == 1)
				RegisterStartupScript("close", "<script>open('"+errormessage+"');</script>");
			
			return ok;
		}
		
		private void Button1_Click(object sender, System.EventArgs e)
		{
			// Session["prdid"] was set by Page_Load earlier in this same request, so it is present
			// here.
			string s=Session["prdid"].ToString();
			string url="http://localhost/prjstart/productdetails.aspx?productId=" + s;
			Response.Redirect(url);
		}
	}
}
