/*
 * Shows one product, found by the productID parameter, in a DataList together with its subcategory
 * name and image name. Page_Load builds the query, fills a DataTable and binds it. While doing so
 * it records the product id of the fetched rows in strparent.
 */
using System;
using System.Data;
using System.Web;			
using System.Web.Security;
using System.Web.UI;	
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using prjstart.Components;
using System.Data.SqlClient;
using System.Configuration;
namespace prjstart {
    /// <summary>
	/// Summary description for new_mobile.
	/// </summary>
	public class ProductDetails1 : System.Web.UI.Page {
		#region Component Designer generated variables
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.DataList dsProductlist;
		#endregion
		private string strparent;
		private string  sm;
		#region (Private) Page Event Handler
		
		private void Page_Load(object sender, System.EventArgs e) {
			// int.Parse rejects a missing or non-numeric value, so only an integer is written into
			// the query text below.
			int id = int.Parse(Request.Params["productID"]);

		
			SqlConnection con = new SqlConnection(ConfigurationSettings.AppSettings["ConnectionString"]);
			// The joins drop any product that lacks a subcategory or an image row, and a product
			// with several images gives one row per image.
			string mySQL = "Select pr.productid,pr.categoryid,pr.internalproductsubcategoryid,ps.categorysubname,pr.modelnumber,pr.modelname,pr.unitcost,pr.description,im.imagename " +
				"from images im,productsubcategory ps,products pr where pr.internalproductsubcategoryid = " +
				"ps.internalproductsubcategoryid and im.productid = pr.productid and pr.productid ='"+id+"'";

			SqlDataAdapter dsProduct=new SqlDataAdapter(mySQL, con);

			DataTable dtProduct  = new DataTable(); 

			dsProduct.Fill(dtProduct);
			
			// Each pass overwrites strparent, so it ends as the last row's id. Every row here has
			// the same product id, and with no rows strparent stays null.
			foreach(DataRow dr in dtProduct.Rows)
				strparent=dr["productid"].ToString();

			dsProductlist.DataSource=dtProduct;

			dsProductlist.DataBind();
			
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
			this.Load += new System.EventHandler(this.Page_Load);
		}

		#endregion

		private void LinkButton1_Click(object sender, System.EventArgs e)
		{

			if(sm =="")           
			{
				string str="You have not logged in.Log in first";
				RegisterStartupScript("close","<script>showerror('"+str+"')</script>");
			}
			else
			{								
				string str1="addtocart.aspx?productID='"+strparent+"'";
				Response.Redirect(str1);
			}		
		}
	}
}
