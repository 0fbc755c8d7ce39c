/*
 * Greets the signed-in user from Session["fullname"] and fills dgAccount with that user's orders,
 * looked up by the authenticated name through FinalOrders.getCustomerOrders; cmdBack returns to
 * default.aspx. The query runs on every load, postbacks included, so a click on cmdBack also
 * refetches the orders before it redirects.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Data.SqlClient;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using prjstart.Components;

namespace prjstart
{
	/// <summary>
	/// Summary description for Account.
	/// </summary>
	public class Account : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label lblCustomize;
		protected System.Web.UI.WebControls.Button cmdBack;
		protected System.Web.UI.WebControls.DataGrid dgAccount;
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Put user code to initialize the page here
			if(Session["fullname"]!=null)
				lblCustomize.Text= " Welcome " +Session["fullname"].ToString()+" your account details are as follows" ;
            string  strName = User.Identity.Name;
            FinalOrders objf= new FinalOrders();
            SqlDataAdapter da = objf.getCustomerOrders(strName);	
            DataSet dstemp = new DataSet();
            // Fill opens and closes the adapter's connection itself; unless a DataMember is set,
            // the grid binds the first table of the set.
            da.Fill(dstemp);
            dgAccount.DataSource=dstemp;
            dgAccount.DataBind();
		}

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			// InitializeComponent runs first so the Load and Click handlers are attached before
			// those events fire.
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.cmdBack.Click += new System.EventHandler(this.cmdBack_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void cmdBack_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("default.aspx");
		}
	}
}
