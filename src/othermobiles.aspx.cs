using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using prjstart.Components;
using System.Configuration;
namespace prjstart {
    /// <summary>
	/// Summary description for othermobilephone.
	/// </summary>
	public class Productslist : System.Web.UI.Page {
		#region Component Designer generated variables
		protected System.Web.UI.WebControls.DataList Prodlist;
		protected System.Web.UI.WebControls.Label Label4;
		#endregion

		#region (Private) Page Event Handler
		private void Page_Load(object sender, System.EventArgs e) {
			// Clears the session full name on every visit to this page. The orderdetails greeting
			// checks only for null.
			Session["fullname"]="";
			
			//get the catalogue id
			int cat  = int.Parse(Request.Params["brandID"]);

			//create a connection object
			SqlConnection con = new SqlConnection(ConfigurationSettings.AppSettings["ConnectionString"]);

			//create a sqldataadapter object to process the sql query
			SqlDataAdapter Prodcmd= new SqlDataAdapter("Select im.imagename,im.images,pr.modelnumber,pc.categoryname,pr.modelname,pr.productid,pr.unitcost,pr.description from images im,products pr,productcategories pc " +
				"where im.productid = pr.productid and pc.categoryid = pr.categoryid and pr.internalproductsubcategoryid ='"+cat+"'",con);
			
			DataSet ds=new DataSet();

			//fill the dataset with the data from the above sql query
			Prodcmd.Fill(ds);

			//set the datasource property of the datalist 
			Prodlist.DataSource=ds;

			Prodlist.DataBind();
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
			this.Prodlist.SelectedIndexChanged += new System.EventHandler(this.Prodlist_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void Prodlist_SelectedIndexChanged(object sender, System.EventArgs e) {
		}
	}
}
