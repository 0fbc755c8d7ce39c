namespace prjstart{
    using System;
    using System.Data;
    using System.Web;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
	using System.Data.SqlClient;
    using System.Configuration;

	
	/// <summary>
	///		Summary description for newreleases.
	///	</summary>

	public class NewReleases : System.Web.UI.UserControl{
		protected System.Web.UI.WebControls.DataList dsNewReleases;
	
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
			this.dsNewReleases.SelectedIndexChanged += new System.EventHandler(this.dsNewReleases_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}

		#endregion

		private void Page_Load(object sender, System.EventArgs e) {
			SqlConnection con = new SqlConnection(ConfigurationSettings.AppSettings["ConnectionString"]);

			// The join keeps only products that have an image row. A product with several images
			// shows once per image and can take several of the ten slots.
			string Sql="Select top 10 pr.productid,pr.modelname,im.imagename,pr.dateadded from products pr,images im " +
				"where pr.productid = im.productid order by dateadded desc ";

			SqlDataAdapter cmd= new SqlDataAdapter(Sql,con);

			DataSet dsnewmobile=new DataSet();

			// Fill opens and closes the connection itself when it is handed a closed one.
			cmd.Fill(dsnewmobile);

			dsNewReleases.DataSource=dsnewmobile;

			dsNewReleases.DataBind();
	
		}

		private void dsNewReleases_SelectedIndexChanged(object sender, System.EventArgs e) {
		}
	}
}
