/*
 * Sends a session whose fullname is "admin" straight to adminpage.aspx and shows every other
 * visitor a greeting with their full name.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace prjstart
{
	/// <summary>
	/// Summary description for _default.
	/// </summary>
	public class _default : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Label lblCustomize;
		protected System.Web.UI.WebControls.Label Label1;
		/// <summary>
		/// Convert.ToString turns a missing Session value into an empty string, so visitors without
		/// a fullname get the greeting with no name instead of an exception.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Put user code to initialize the page here
			if(Convert.ToString(Session["fullname"])=="admin")
				Response.Redirect("adminpage.aspx");
			else
				lblCustomize.Text=" Hi "+Convert.ToString(Session["fullname"]) +" ready to go on a Shopping spree??";
		}

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			// InitializeComponent runs before base.OnInit so Page_Load is subscribed before the
			// Load event fires.
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
