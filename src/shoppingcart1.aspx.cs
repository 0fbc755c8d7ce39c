/*
 * Cart page that lists the cart, lets the user change quantities or remove rows, and leads to
 * checkout. Every handler looks up the cart id through cyvitiadb.getuserid. updateshoppingcart
 * walks the grid rows and sends changes through Shoppingfunct, and fillshoppinggrid then rebinds
 * the grid and the grand total. Checkout applies pending edits before counting, so a cart emptied
 * in the same click is not passed to CheckOutpage.aspx.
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

	public class ShoppingCart1 : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataGrid dgShoppingGrid;
		protected System.Web.UI.WebControls.Button cmdUpdate;
		protected System.Web.UI.WebControls.Label lblTotal;
		protected System.Web.UI.WebControls.Label txtError;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Button cmdCheckOut;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Binding only on first load keeps the quantities a user typed; after an update the
			// grid is rebound explicitly.
			if(!IsPostBack)
			{
				fillshoppinggrid();
			}
		}

		private void fillshoppinggrid()
		{
			cyvitiadb mydb = new cyvitiadb();
			string popdata = mydb.getuserid();
			int countno = getnoofitems(popdata);
			if(countno == 0)
				txtError.Text = "You have no items in your cart";
			prjstart.Components.Shoppingfunct shopping = new prjstart.Components.Shoppingfunct();
			DataSet mydataset = shopping.fillshoppinggrid(popdata);
			dgShoppingGrid.DataSource = mydataset;
			dgShoppingGrid.DataBind();
			
			lblTotal.Text = "Grand Total  Rs " + shopping.gettotal(popdata);
		}

		private int getnoofitems(string popdata)
		{
			int countno=0;
			System.Data.SqlClient.SqlConnection myconn = new System.Data.SqlClient.SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["ConnectionString"]);
			// count() always yields one row, aliased itemcount so it can be read by name; an
			// unknown cart id gives 0.
			string strsql_fillrecord = "Select itemcount= count(productid) from shoppingcart where cartid=@cartid";

			myconn.Open();
			System.Data.SqlClient.SqlCommand countitems = new System.Data.SqlClient.SqlCommand(strsql_fillrecord,myconn);
			countitems.Parameters.Add(new System.Data.SqlClient.SqlParameter("@cartid", popdata == null ? "" : popdata));

			System.Data.SqlClient.SqlDataReader mydr = countitems.ExecuteReader();

			while(mydr.Read())
				countno = System.Convert.ToInt32(mydr["itemcount"].ToString());

			myconn.Close();
			mydr.Close();
			return countno;
			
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
			this.cmdCheckOut.Click += new System.EventHandler(this.cmdCheckOut_Click);
			this.cmdUpdate.Click += new System.EventHandler(this.cmdUpdate_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void cmdUpdate_Click(object sender, System.EventArgs e)
		{
			// Edits are saved before the refill, because rebinding replaces the grid rows that
			// hold the typed values.
			updateshoppingcart();
			fillshoppinggrid();
		}

		private void cmdCheckOut_Click(object sender, System.EventArgs e)
		{
			updateshoppingcart();
			cyvitiadb mydb = new cyvitiadb();
			string popdata = mydb.getuserid();
			int countno = getnoofitems(popdata);			
			if(countno != 0)
				Response.Redirect("CheckOutpage.aspx");
			else
				txtError.Text = "You cannot proceed without an empty cart";
		}
		private void updateshoppingcart()
		{
			cyvitiadb mydb = new cyvitiadb();
			string popdata = mydb.getuserid();
			prjstart.Components.Shoppingfunct shopping = new prjstart.Components.Shoppingfunct();

			for(int i=0; i < dgShoppingGrid.Items.Count; i++)
			{
				// txtQuantity, chkRemove and ProductID are looked up by ID inside each row, so
				// those IDs must stay in the grid's templates.
				TextBox txtQuantity = (TextBox) dgShoppingGrid.Items[i].FindControl("txtQuantity");
				CheckBox chkRemove = (CheckBox) dgShoppingGrid.Items[i].FindControl("chkRemove");
				try
				{
					int txtQuantity2 = int.Parse(txtQuantity.Text);
					// A row is changed only if its remove box is checked or the typed quantity
					// differs from the row's DataKeys entry. Typed 0 calls RemoveItem; typed 3
					// against a key of 2 calls UpdateItem with 3. Typed "abc" throws in int.Parse:
					// that row is skipped and the error text is set, but later rows are still
					// processed.
					if (chkRemove.Checked || System.Convert.ToInt32(dgShoppingGrid.DataKeys[i]) != txtQuantity2)
					{
						Label ProductID = (Label) dgShoppingGrid.Items[i].FindControl("ProductID");
						if (txtQuantity2 == 0 || chkRemove.Checked)
							shopping.RemoveItem(popdata, int.Parse(ProductID.Text));
						else
							shopping.UpdateItem(popdata, int.Parse(ProductID.Text), txtQuantity2);
						
					}
				}
				catch
				{
					txtError.Text = "There has been some problems with your inputs";
				}

			}
		}

		private void Button1_Click(object sender, System.EventArgs e)
		{
			string webpage ="productdetails.aspx";
			Response.Redirect(webpage);
		}
		
	}
}
