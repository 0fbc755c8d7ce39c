/*
 * Confirms that a product recommendation was sent and offers a button back to that product's
 * details page.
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
	/// Summary description for emailsuccessful.
	/// </summary>
	public class emailsuccessful : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label lblThanks;
		protected System.Web.UI.WebControls.Button Button1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Put user code to initialize the page here
			lblThanks.Text="Thanks for recommending this product to your friend.Press on details button to go back to your product";
		}

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			// InitializeComponent runs before base.OnInit so the Load and Click handlers are
			// attached before those events fire.
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void Button1_Click(object sender, System.EventArgs e)
		{
			// The product id comes from Session["prdid"], stored by the email page; if the session
			// no longer holds it, ToString throws before any redirect.
			string s=Session["prdid"].ToString();
			string url="http://localhost/prjstart/productdetails.aspx?productId=" + s;
			Response.Redirect(url);
		}
	}
}
