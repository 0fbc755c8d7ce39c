namespace prjstart{
    using System;
    using System.Drawing;
    using System.Web;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
	
	/// <summary>
	///		Summary description for header.
	///	</summary>
	public class header : System.Web.UI.UserControl {
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Button cmdGo;
		protected System.Web.UI.WebControls.HyperLink HyperLink1;
		protected System.Web.UI.WebControls.HyperLink HyperLink2;
		protected System.Web.UI.WebControls.HyperLink HyperLink3;
		protected System.Web.UI.WebControls.HyperLink HyperLink4;
		protected System.Web.UI.WebControls.Image imgLogo;
		protected System.Web.UI.WebControls.TextBox txtSearch;
	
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
			this.cmdGo.Click += new System.EventHandler(this.cmdGo_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}

				
		#endregion

		private void Page_Load(object sender, System.EventArgs e) {
			
		}

		/// <summary>
		/// The search term reaches searchresults.aspx through the session, not the query string.
		/// That page reads Session["search"] and lists every product if it was never set.
		/// </summary>
		private void cmdGo_Click(object sender, System.EventArgs e) {

			// This must come before Redirect, because Redirect ends the response and nothing after
			// it runs.
			Session["search"]=txtSearch.Text;
			
			Response.Redirect("searchresults.aspx");
		}
	}
}
