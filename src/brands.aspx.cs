/*
 * Lists the subcategories of one product category in a DataList. Page_Load takes CategoryID from
 * the request, runs a parameterised query on productsubcategory and binds the resulting DataSet on
 * every request.
 */
namespace prjstart
{
	using System;
	using System.ComponentModel;
	using System.Data;
	using System.Web;
	using System.Web.SessionState;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Data.SqlClient;
	using System.Configuration;
	
	public class ShowBrands : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.DataList dsShowBrands;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Request.Params searches the query string, form, cookies and server variables. A
			// missing or non-numeric CategoryID makes int.Parse throw, and the page fails.
			int cid = int.Parse(Request.Params["CategoryID"]);
			SqlConnection conn= new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["ConnectionString"]);
			string s="Select pc.internalproductsubcategoryid,"+
				"pc.categoryid,pc.categorysubname from productsubcategory pc "+
				"where categoryid =@categoryid";
			SqlDataAdapter comn= new SqlDataAdapter(s,conn);
			comn.SelectCommand.Parameters.Add(new SqlParameter("@categoryid",cid));
			DataSet myset1 = new DataSet();
			// Fill opens and closes conn itself. The result becomes the DataSet's only table,
			// which the DataList binds to.
			comn.Fill(myset1);
			dsShowBrands.DataSource=myset1;
			dsShowBrands.DataBind();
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
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
	}
}
