using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.UI;
using System.Web.Security;

namespace prjstart {
	/// <summary>
	/// Summary description for regsuccessful.
	/// </summary>
	public class registersuccessful : System.Web.UI.Page {
		
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Label label21;
		protected System.Web.UI.WebControls.Label label34;
		protected System.Web.UI.WebControls.Label username;
		protected System.Web.UI.WebControls.Label email;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.HyperLink HyperLink1;
		protected System.Web.UI.WebControls.Label pasword;

		#region (Private) Page Event Handler
		/// <summary>
		/// Shows the details the register page handed over through cookies and the session.
		/// </summary>
		private void Page_Load(object Sender, System.EventArgs E) {
			
			// The cookies are absent when this page is opened directly. The labels then keep their
			// markup text.
			if(Request.Cookies["cyvitiasprojectname"] != null) 
				username.Text=Request.Cookies["cyvitiasprojectname"].Value;
			
			if(Request.Cookies["cyvitiasprojectemail"] != null) 
				email.Text=Request.Cookies["cyvitiasprojectemail"].Value;

			if(Session["cyvitiasprojectpass"] != null) 
			{
				// The value was HTML-encoded by the register page before it was stored, so it is
				// shown as it stands.
				pasword.Text=Session["cyvitiasprojectpass"].ToString();
				// Removing the value after display means a reload no longer shows it.
				Session.Remove("cyvitiasprojectpass");
			}
						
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
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
	}
}
