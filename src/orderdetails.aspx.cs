/*
 * Shows one order for the signed-in user. The order number comes from the OrderID parameter and
 * the user name from the forms ticket, which login.aspx and register.aspx set to the numeric user
 * id. GetOrderDetails receives both values. A null result hides the detail labels and the grid and
 * shows an error instead.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.UI;
using System.Data.SqlClient;
using System.Web.Security;
using prjstart.Components;
namespace prjstart{
    /// <summary>
	/// Summary description for WebForm2.
	/// </summary>
	public class OrderDetails : System.Web.UI.Page{
		protected System.Web.UI.WebControls.Label lblCustomize;
		protected System.Web.UI.WebControls.Label lblOrderName;
		protected System.Web.UI.WebControls.Label lblOrderDate;
		protected System.Web.UI.WebControls.Label lblOrderNumber;
		protected System.Web.UI.WebControls.Label lblGrandTotal;
		protected System.Web.UI.WebControls.Label lblShippedDate;
		protected System.Web.UI.WebControls.Label lblError;
		protected System.Web.UI.WebControls.DataGrid dgOrderDetails;

		private void Page_Load(object sender, System.EventArgs e){
			
			if (Session["fullname"] != null){
				lblCustomize.Text = "Welcome " + Session["fullname"].ToString() + " your order details are as follows";
			}
			// int.Parse throws when OrderID is missing or is not a whole number, so such a request
			// fails before any lookup.
			int orderid = int.Parse(Request.Params["OrderID"]);	
			string Name = User.Identity.Name; 

			FinalOrders fo = new FinalOrders();

			orderdetails od = fo.GetOrderDetails(orderid,Name);

			if (od!= null){
				dgOrderDetails.DataSource=od.OrderItems;
				dgOrderDetails.DataBind();

				// The c format uses the current culture, so 1234.5 shows as $1,234.50 under en-US.
				lblGrandTotal.Text = "Total Outlay was worth "+String.Format("{0:c}",od.OrderTotal);
				lblOrderNumber.Text = "Your Order Number is "+orderid.ToString();
				// ToShortDateString also follows the current culture's date pattern.
				lblOrderDate.Text = "Date you ordered was "+od.OrderDate.ToShortDateString();
				lblShippedDate.Text = "Order would be shipped on "+od.ShipDate.ToShortDateString();
			}
			else{
				lblError.Text="Order not found!";
				lblGrandTotal.Visible =false;
				lblCustomize.Visible =false; 
				lblOrderDate.Visible =false;
				lblOrderName.Visible =false;
				lblShippedDate.Visible =false;
				dgOrderDetails.Visible =false;

			}

		}
		#region Web Form Designer generated code
		
		/// <summary>
		/// OnInit
		/// </summary>
		/// <param name="e"></param>
		protected override void OnInit(EventArgs e)
		{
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
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
	}
}
