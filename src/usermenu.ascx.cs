/*
 * User control that shows the product categories in a DataList, highlights the row given by the
 * selection request value, and exposes the login name text box through a property.
 */
namespace prjstart {
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	public  class usermenu : System.Web.UI.UserControl {


		protected System.Web.UI.WebControls.TextBox txtloginname;
		protected System.Web.UI.WebControls.DataList mylist;

		private void Page_Load(object sender, System.EventArgs e) {
			// get selected item
			string popstring = Request.Params["selection"];
			// selection must be an integer row index; a non-numeric value makes int.Parse throw.
			// The categories are rebound on every load, postbacks included.
			if(popstring != null)
				mylist.SelectedIndex = int .Parse (popstring);

			ProductsDB categorylist = new ProductsDB();
			mylist.DataSource = categorylist.GetProductCategories();
			mylist.DataBind();

		}

		/// <summary>
		/// Reads and writes txtloginname directly, so it returns whatever the text box holds when
		/// called.
		/// </summary>
		public string loginname {
			get {
				return txtloginname.Text;
			}
			set {
				txtloginname.Text=value;
			}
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
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {    
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion


	}
}
