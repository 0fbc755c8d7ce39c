/*
 * Sets a new password for the employee whose customerid arrives in the "identity" request
 * parameter, which adminpage builds into its change-password link. The button handler compares the
 * two text boxes and passes the new password through encryptpass.protectpassword. It then writes
 * the result with a parameterised update, and on success leaves Session["result"] for adminpage to
 * show before redirecting there.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using prjstart.Components;
using System.Data.SqlClient;

namespace prjstart
{
	/// <summary>
	/// Summary description for ChangePassword.
	/// </summary>
	public class ChangePassword : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.TextBox txtPassword;
		protected System.Web.UI.WebControls.TextBox txtConfirm;
		protected System.Web.UI.WebControls.Label lblError;
		protected System.Web.UI.WebControls.Button cmdChange;
		SqlConnection objcon=null;
		string id=null;
		string s=null;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Put user code to initialize the page here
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
			this.cmdChange.Click += new System.EventHandler(this.cmdChange_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void cmdChange_Click(object sender, System.EventArgs e)
		{
			id = Request.Params["identity"];
			objcon=new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["ConnectionString"]);
			// A mismatch only registers the client ShowMessg script, and nothing is written to the
			// database.
			if(txtPassword.Text!=txtConfirm.Text)
				RegisterStartupScript("messg", "<script>ShowMessg();</script>");
			else
			{	
				//Encrypt
				s = encryptpass.protectpassword(txtPassword.Text);

				string strQuery = "update employees set password = @password where customerid = @customerid";
				SqlCommand objCom = new SqlCommand(strQuery,objcon);
				// Null values are replaced by empty strings so both parameters are always supplied
				// with a value.
				objCom.Parameters.AddWithValue("@password", s ?? "");
				objCom.Parameters.AddWithValue("@customerid", id ?? "");

				//Open the connection and execute the SQL statement
				objcon.Open();
				

				try
				{
					// The affected-row count is not checked, so an id that matches no employee
					// still takes the success path.
					objCom.ExecuteNonQuery();

					Session["result"]="Password Changed";
					Response.Redirect("adminpage.aspx");
				}
				catch(Exception ex)
				{
					Console.WriteLine(ex.Message);
					lblError.Text="Password not changed";
				}
				finally
				{
					// Open sits outside the try, so this close runs only once the connection has
					// actually opened.
					objcon.Close();
				}
			}
		}

		
	}
}
