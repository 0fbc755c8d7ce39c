/*
 * Creates an account from the name, email and password fields. submit_Click runs validation() and
 * then duplicateuser(); because of the &&, the database check runs only when the fields pass. A
 * new employee row is added with the password passed through encryptpass.protectpassword. The
 * returned id becomes the forms user name and the cart owner, and the entered values travel by
 * cookie and session to registersuccessful.aspx, which displays them.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient ;
using prjstart.Components;
using System.Configuration;
namespace prjstart {
    /// <summary>
	/// Summary description for register2.
	/// </summary>
	public class Register : System.Web.UI.Page {
		#region Component designer values
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.Button submit;
		protected System.Web.UI.WebControls.Button Cancel;


		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.TextBox Name;

	
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.TextBox pass;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.TextBox confirmpassword;
		protected System.Web.UI.WebControls.TextBox email;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;
		protected System.Web.UI.WebControls.Label Label6;
		#endregion
		
		#region (Private) Page Event Handler
		private void Page_Load(object sender, System.EventArgs e) {
		
		}
		#endregion

		#region Web Form Designer generated code
		
		/// <summary>
		/// OnInit
		/// </summary>
		/// <param name="e"></param>
		protected override void OnInit(EventArgs e) {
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
		private void InitializeComponent() {
			this.Cancel.Click += new System.EventHandler(this.Cancel_Click);
			this.submit.Click += new System.EventHandler(this.submit_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Returns false on any problem, and collects every message into a single popup.
		/// </summary>
		private bool validation()
		{
			string docmsg = "";
			bool status=  true;

			if (Name.Text.CompareTo("") == 0)
			{
				docmsg = "Please enter the name.\\n";
				status = false;
			}
			if (email.Text.CompareTo("") == 0)
			{
				docmsg+= "Please enter ur mail id.\\n";
				status = false;
			}
			// Fires only when both boxes are empty. If just one is filled, the mismatch check
			// below catches it: pass "abc" with an empty confirmation gives only "Both passwords
			// should be same."
			if(pass.Text.CompareTo("") == 0 && confirmpassword.Text.CompareTo("") == 0)
			{
				docmsg += "Check ur password.\\n";
				status = false;
			}	
			
			if(pass.Text != confirmpassword.Text)
			{
				docmsg += "Both passwords should be same.\\n";
				status = false;

			}
			if(docmsg.CompareTo("") == 1)
			{
				docmsg = "The following errors occured.\\n" + docmsg;
				RegisterStartupScript("Closepopup","<script>ShowMessage('" + docmsg +"');</script>" );
			}		
			
			return(status);

		}//end of function
				
		/// <summary>
		/// Returns false when a row matches both the full name and the email, or when the check
		/// fails. The same name with another email passes.
		/// </summary>
		private bool  duplicateuser()
		{
			bool message=true;
			string  MyConnectionString; 
			MyConnectionString= ConfigurationSettings.AppSettings["ConnectionString"];
			SqlConnection myConnection=new SqlConnection(MyConnectionString);
			SqlCommand myCommand = new SqlCommand("Select fullname,emailaddress from employees where fullname = @fullname and emailaddress = @emailaddress" ,myConnection) ;
			myCommand.Parameters.AddWithValue("@fullname",Name.Text);
			myCommand.Parameters.AddWithValue("@emailaddress",email.Text);
			
			try
			{
				myConnection.Open();
				SqlDataReader myReader;
				// CloseConnection ties the connection to the reader, so closing the reader also
				// closes the connection.
				myReader = myCommand.ExecuteReader(CommandBehavior.CloseConnection);

				if (myReader.HasRows)
				{
					RegisterStartupScript("popup","<script>ShowMessage(\"the username or email id has already been taken.Please select some other\");</script>");
					message = false;
				}
				myReader.Close();
				
			}
			catch(Exception es)
			{
				Console.WriteLine(es.Message);
				// A failing query also returns false, so registration stops without a popup.
				message = false;
			}
			return(message);
			
		}//end of function

		private void TextBox1_TextChanged(object sender, System.EventArgs e) {
		
		}

		private void submit_Click(object sender, System.EventArgs e) {

			if(validation() && duplicateuser()) 
			{
				Shoppingfunct cart=new Shoppingfunct();
			
				// This is read before the new account exists, so MigrateCart gets the id in use
				// before sign-in together with the new id.
				string tid=new cyvitiadb().getuserid();

				Employeedb obj = new Employeedb();
				string idobj=obj.addemployeedetails(Name.Text,email.Text ,encryptpass.protectpassword(pass.Text));
				
				// An empty id leaves the page as it is, with no message.
				if(idobj !="")
				{
					// Passing false makes the authentication cookie last only for the browser
					// session.
					FormsAuthentication.SetAuthCookie(idobj,false);
					// Convert.ToInt32 throws if the returned id is not numeric.
					cart.MigrateCart(tid,Convert.ToInt32(idobj));
					// Values are HTML-encoded here because registersuccessful.aspx writes them
					// into label text, which is rendered without encoding.
					Response.Cookies["cyvitiasprojectname"].Value = Server.HtmlEncode(Name.Text);
					Session["cyvitiasprojectpass"] = Server.HtmlEncode(pass.Text);
					Response.Cookies["cyvitiasprojectemail"].Value = Server.HtmlEncode(email.Text);
					Response.Redirect("registersuccessful.aspx");
				}
			}//end of if

		}//end of submit

		private void Cancel_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("login.aspx");
		}
	}
}
