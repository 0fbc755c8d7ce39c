namespace prjstart{
    using System;
    using System.Data;
    using System.Web;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
	using System.Data.SqlClient;
    using System.Configuration;

	/// <summary>
	///		Summary description for productreviews.
	///	</summary>
	public class ProductReviews : System.Web.UI.UserControl{
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label lblNoofRecords;
		protected System.Web.UI.WebControls.DataList dsProductReviews;
	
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
			this.dsProductReviews.SelectedIndexChanged += new System.EventHandler(this.dsProductReviews_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}

		#endregion

		private void Page_Load(object sender, System.EventArgs e) {
			int id;

			// This parse runs on postbacks too, so a missing productID throws even when nothing is
			// rebound.
			id=int.Parse(Request.Params["productID"]);
		
			// Data is bound only on the first request. Postbacks rely on the DataList's view
			// state.
			if(!IsPostBack)
			{
				SqlConnection con = new SqlConnection(ConfigurationSettings.AppSettings["ConnectionString"]);

				string Sql="Select reviewid,comments,productid,customername,rating from productreviews where productid ='"+id+"'";

				SqlDataAdapter cmd=  new SqlDataAdapter(Sql,con);

				DataSet dsreview =new DataSet();		

				cmd.Fill(dsreview);

				dsProductReviews.DataSource=dsreview;

				dsProductReviews.DataBind();
	
				// Counts the bound items, so the message appears only when the product has no
				// review rows.
				if(dsProductReviews.Items.Count==0)
					lblNoofRecords.Text= "There are no reviews for this product as yet";
			}
	
		}

		private void dsProductReviews_SelectedIndexChanged(object sender, System.EventArgs e) {

		}
	}
}
