/*
 * Shows the current cart in a grid on first load only. fillshopping gets the cart id from
 * cyvitiadb.getuserid and asks getnoofitems whether the cart has any rows. On an empty cart it
 * registers the client script getitem() and shows "No items"; the grid is bound from
 * Shoppingfunct.fillshoppinggrid either way. The update, checkout and grid-selection handlers have
 * empty bodies.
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

	public class ShoppingCart : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label noitems;
		protected System.Web.UI.WebControls.Button cmdCheckout;
		protected System.Web.UI.WebControls.Label lblTotal;
		protected System.Web.UI.WebControls.Panel Panel1;
		protected System.Web.UI.WebControls.DataGrid dgShoppingGrid;
		protected System.Web.UI.WebControls.Button cmdUpdate;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!IsPostBack)
				fillshopping();
		}

		private void fillshopping()
		{
			cyvitiadb mydb = new cyvitiadb();
			string popdata = mydb.getuserid();
			// Only null matters here: it means an empty cart, and any other returned reader just
			// means the cart has items.
			System.Data.SqlClient.SqlDataReader countdata = getnoofitems(popdata);
			if(countdata == null)
			{
				RegisterStartupScript("closepopup","<script>getitem();</script>");
				noitems.Text = "No items";
			}
			prjstart.Components.Shoppingfunct shopping = new prjstart.Components.Shoppingfunct();
			DataSet mydataset = shopping.fillshoppinggrid(popdata);
			dgShoppingGrid.DataSource = mydataset;
			dgShoppingGrid.DataBind();
		}

		private System.Data.SqlClient.SqlDataReader getnoofitems(string popdata)
		{
			System.Data.SqlClient.SqlConnection myconn = new System.Data.SqlClient.SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["ConnectionString"]);
			string strsql_fillrecord = "Select count(productid) from shoppingcart where cartid=@cartid";

			myconn.Open();
			System.Data.SqlClient.SqlCommand countitems = new System.Data.SqlClient.SqlCommand(strsql_fillrecord,myconn);
			// A null cart id is sent as an empty string, because an SqlParameter whose value is
			// null is not sent at all.
			countitems.Parameters.Add(new System.Data.SqlClient.SqlParameter("@cartid", popdata == null ? "" : popdata));

			System.Data.SqlClient.SqlDataReader mydr = countitems.ExecuteReader();
			// count() always returns exactly one row, so Read succeeds, and a count of 0 replaces
			// the reader with null.
			if(mydr.Read() && mydr.GetInt32(0) == 0)
				mydr = null;

			myconn.Close();
			return mydr;
		}
		private void updateshoppingcart()
		{
		}
		private void cmdUpdate_Click(object sender, System.EventArgs e)
		{
		}

		#region Web Form Designer generated code
		/// <summary>
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.cmdUpdate.Click += new System.EventHandler(this.cmdUpdate_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		private void cmdCheckout_Click(object sender, System.EventArgs e)
		{
		}

		private void dgShoppingGrid_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		}

	}
}
