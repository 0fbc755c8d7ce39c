/*
 * Signs a user in from an email and password form, or sends the visitor to register.aspx.
 * LoginBtn_Click runs valid() first, then checks the credentials through Employeedb. On success it
 * moves the cart, keeps the full name in session and in a cookie, and issues the forms ticket with
 * the numeric user id as the name, which orderdetails.aspx later reads back through
 * User.Identity.Name.
 */
using System;
using System.Web;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using prjstart.Components;
namespace prjstart {
	/// <summary>
	/// Summary description for login.
	/// </summary>
	public class login : System.Web.UI.Page {
		usermenu usr=new usermenu();
		protected System.Web.UI.WebControls.ImageButton register;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.TextBox email;
		protected System.Web.UI.WebControls.TextBox password;
		protected System.Web.UI.WebControls.Button LoginBtn;
		protected System.Web.UI.WebControls.Button cmdRegister;
		protected System.Web.UI.WebControls.CheckBox chkRemember;
		protected System.Web.UI.WebControls.Label Label4;
		#region (Private) Page Event Handler
		private void Page_Load(object Sender, System.EventArgs E) {
			
		}
		#endregion
		#region Web Form Designer generated code
		
		/// <summary>
		/// OnInit
		/// </summary>
		/// <param name="e"></param>
		protected override void OnInit(EventArgs e)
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
			this.cmdRegister.Click += new System.EventHandler(this.cmdRegister_Click);
			this.LoginBtn.Click += new System.EventHandler(this.LoginBtn_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}

		#endregion
		/// <summary>
		/// Returns false if either field is empty, and gathers every message so that a single popup
		/// lists them all.
		/// </summary>
		private bool valid() {
			bool status=true;
			string docmsg;
		
			docmsg="";

			if (email.Text.CompareTo("") == 0) 
			{
				// The doubled backslash leaves \n in the script text, which JavaScript reads as a
				// line break inside the quoted message.
				docmsg=" Please enter the email Id.\\n";
				status=false;
				
			}
			if (password.Text.CompareTo("") == 0)
			{
				docmsg+="Please enter the password.\\n";
				status=false;		
			}
			if(email.Text.CompareTo("")==1)
			{
				RegisterClientScriptBlock("email","<script>checkemailid(em);</script>");
			}
			// With both fields empty, ShowMessage receives the heading and then both lines, each
			// ending in \n.
			if(docmsg.CompareTo("")==1)
			{
				docmsg=" The following errors occured:\\n"+docmsg;
				RegisterStartupScript("Popup","<script>ShowMessage('"+docmsg+"');</script>");

			}		
			return(status);
		}//end of function
		
		private void LoginBtn_Click(object sender, System.EventArgs e) {
			if(valid() == true) 
			{			
				Shoppingfunct cart=new Shoppingfunct();
				// This is read before the login call, so MigrateCart gets the id in use before
				// sign-in together with the returned user id.
				string tid=new cyvitiadb().getuserid();
				Employeedb objlogindb=new Employeedb();
				int return_code = objlogindb.login(email.Text,encryptpass.protectpassword(password.Text));
				//the value will be 0 if something 
				//goes wrong while retrieving the password .
				if (return_code != 0) 
				{
					cart.MigrateCart(tid,return_code);
					Employee empdata=objlogindb.getemployeedetail(return_code) ;
					Session["fullname"] = empdata.FullName;
					Response.Cookies["fullname"].Value= empdata.FullName;
					Session["result"]="";
					if(chkRemember.Checked)
					{
						// Without this line the cookie ends with the browser session; when the box
						// is ticked, it lasts one month.
						Response.Cookies["fullname"].Expires=System.DateTime.Now.AddMonths(1);
					} 
					// The checkbox also decides whether the authentication cookie outlasts the
					// browser session.
					FormsAuthentication.RedirectFromLoginPage(return_code.ToString(),chkRemember.Checked);										
				}
				else 
				{
					//display login error to user
					RegisterStartupScript("Usererror","<script>ShowMessage(\"You Don't seem to be registered.Please register yourself\");</script>");
				}
		
			}
		}

		private void cmdRegister_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("register.aspx");
		}
	}
}
