using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Configuration;
namespace prjstart {
    /// <summary>
	/// Summary description for searchresults.
	/// </summary>
	public class SearchResults : System.Web.UI.Page {
		#region Component designer defined
		protected System.Web.UI.WebControls.TextBox txtHidden;
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.WebControls.DataList dsSearchResults;
		#endregion
		
		#region (Private) Page Event Handler

		private void Page_Load(object Sender, System.EventArgs E) {
			Session["fullname"]="";
			// Empty when no search was made first, which then matches every product.
			txtHidden.Text=Convert.ToString(Session["search"]);
	
			SqlConnection con = new SqlConnection(ConfigurationSettings.AppSettings["ConnectionString"]);
		
			string  SQlSearch = "Select pr.productid,im.imagename,pr.modelname,pr.unitcost from products pr,images im where pr.productid=im.productid and pr.modelname like @search";
			try
			{
				SqlDataAdapter sqsearch= new SqlDataAdapter(SQlSearch,con);
				// The term is wrapped in % for a substring match, so "ia" becomes "%ia%". An empty
				// term matches every product that has an image. A % or _ typed by the user acts as
				// a LIKE wildcard.
				sqsearch.SelectCommand.Parameters.AddWithValue("@search","%"+txtHidden.Text+"%");

				DataSet dsgetdynamictables=new DataSet();

				sqsearch.Fill(dsgetdynamictables);

				// This counts joined image rows, so a product with two images counts twice.
				string stra =dsgetdynamictables.Tables[0].Rows.Count.ToString();

				if(dsgetdynamictables.Tables[0].Rows.Count==0)
					lblMessage.Text="Sorry Results not found";
				if(dsgetdynamictables.Tables[0].Rows.Count>0)
					lblMessage.Text=stra +" results found";

				dsSearchResults.DataSource=dsgetdynamictables;

				dsSearchResults.DataBind();
			}
			catch(System.Exception ex)
			{
				Console.WriteLine(ex.Message);
			}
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

		private void DataList1_SelectedIndexChanged(object sender, System.EventArgs e) {
		}
	}
}
