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
using prjstart.Components;
namespace prjstart {
    /// <summary>
	///		Summary description for randomproduct.
	///	</summary>
	public class randomproduct : System.Web.UI.UserControl {
		protected DataList dsRandomList;
		private void Page_Load(object sender, System.EventArgs e) {
	
			SqlConnection con = new SqlConnection(ConfigurationSettings.AppSettings["ConnectionString"]);

			// newid() gives each query a fresh random order. It sorts the whole joined set, so
			// cost grows with the number of rows. A product with more images has more rows and is
			// picked more often.
			string mySQL = "Select top 1 im.imagename,pr.productid,pr.modelname from products pr,images im where pr.productid= im.productid order by newid()";

			SqlDataAdapter cmd= new SqlDataAdapter(mySQL,con);

			DataSet dsCommand=new DataSet();

			cmd.Fill(dsCommand);
	
			dsRandomList.DataSource=dsCommand;
			dsRandomList.DataBind();
		}
		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e) {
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
				
	}
}
