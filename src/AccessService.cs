/*
 * Lets a visitor check one order. On submit, cmdSubmit_Click sends the typed email and order id to
 * the remote CheckStatus service. It then totals that order's lines straight from the database
 * through gettotal. Page_Load runs on every request before the click handler, so it hides the
 * result label each time and the handler shows it again with an error text or the total and grid.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

namespace prjstart
{
	/// <summary>
	/// Summary description for AccessService.
	/// </summary>
	public class AccessService :System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataGrid dgForServices;
		protected System.Web.UI.WebControls.Button cmdSubmit;
		protected System.Web.UI.WebControls.Label lblPay;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.TextBox txtEmailAddress;
		protected System.Web.UI.WebControls.TextBox txtOrderId;
		protected System.Web.UI.WebControls.Label lblHeading;
		/// <summary>
		/// Proxy for the CheckStatus web service, created with each page object and so once per
		/// request.
		/// </summary>
		private ShopServices.ShoppingServices shopserv=new ShopServices.ShoppingServices();
		/// <summary>
		/// Ends up holding the last row's modelname. It stays null only when CheckStatus returned
		/// no rows, because even a database null converts to a non-null string.
		/// </summary>
		private string sm;
		private void Page_Load(object sender, System.EventArgs e)
		{
			lblHeading.Text="Welcome to WebServices part.This service is an add on for checking your status of your order.Please insert your email address and orderid";
			lblPay.Visible=false;
			
		}

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			// InitializeComponent runs before base.OnInit so the Click and Load handlers are
			// attached before the page raises Load.
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.cmdSubmit.Click += new System.EventHandler(this.cmdSubmit_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void cmdSubmit_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Non-numeric order id text makes Convert.ToInt32 throw. Like any service failure,
				// that lands in the catch below.
				DataTable myds= shopserv.CheckStatus(txtEmailAddress.Text,Convert.ToInt32(txtOrderId.Text)).Tables[0];
				lblPay.Visible=true;
				foreach(DataRow Row in myds.Rows)
				{
					sm=Row["modelname"].ToString();
				}
				if(sm ==null)
				{
					lblPay.Text="You dont have a valid email id or you dont have a valid orderid";
				}
				else
				{
					string mytotal=gettotal(txtOrderId.Text);
					// Empty text means the order id matched no lines in orderdetails.
					if(mytotal=="")
					{
						lblPay.Text="Not a valid order id";
						dgForServices.Visible=false;
					}
					else
					{
						lblPay.Text="Grand Total  Rs"+ String.Format("{0:c}",mytotal);
						dgForServices.Visible=true;
						dgForServices.DataSource=myds;
						dgForServices.DataBind();
					}
				}
			}
			catch(Exception ex)
			{
				Console.WriteLine(ex.Message);
				lblPay.Visible=true;
				lblPay.Text="Not a valid email id";
			}
		}
		/// <summary>
		/// Returns the sum of unitcost * quantity over one order's lines as text. With no lines,
		/// SUM yields a database null whose ToString is empty, so the result is an empty string.
		/// </summary>
		public string gettotal(string getcartidfortotal)
		{
			string FinalAmount="";
			SqlConnection cnn=new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["ConnectionString"]);
			string finalstr="select finalamount = SUM(unitcost * quantity)from orderdetails sc where orderid=@orderid";
			SqlCommand cmd = new SqlCommand(finalstr,cnn);
			cmd.Parameters.Add(new SqlParameter("@orderid", getcartidfortotal == null ? "" : getcartidfortotal));
			try
			{
				cnn.Open();
				SqlDataReader dr = cmd.ExecuteReader();
				while(dr.Read())
					FinalAmount=dr["finalamount"].ToString();
			}
			finally
			{
				cnn.Close();
			}
			return FinalAmount;
		}
	}
}
