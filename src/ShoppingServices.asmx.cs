/*
 * Exposes a SOAP web method that takes a customer's email address and an order number and returns
 * that order's line items as a DataTable. It first resolves the email to a customer id, then reads
 * the order's products, dates, quantities and subtotals, filtered by both that customer and that
 * order. Both queries share one connection, which the finally block always closes.
 */
namespace prjstart 
{
	using System;
	using System.ComponentModel;
	using System.Data;
	using System.Web;
	using System.Web.Services;
	using System.Data.SqlClient;
	using System.Configuration;


	public class ShoppingServices : System.Web.Services.WebService
	{
		public ShoppingServices()
		{
			//CODEGEN: This call is required by the ASP.NET Web Services Designer
			InitializeComponent();
		}

		#region Component Designer generated code
		
		//Required by the Web Services Designer 
		private IContainer components = null;
				
		private void InitializeComponent()
		{
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// components stays null because InitializeComponent adds nothing, so only the base
			// disposal actually does work here.
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);		
		}
		
		#endregion
		private string s="";
		[WebMethod(Description="This method checks your status")]
		public DataTable CheckStatus(string emailaddress,int orderid)
		{
			// Zero also means "not found": if no row matches, cusid stays 0 and the call fails
			// with "Invalid email address". If several rows match, the last one read wins.
			int cusid=0;
			SqlConnection conn=new SqlConnection(ConfigurationSettings.AppSettings["ConnectionString"]);
			string s="Select customerid from employees where emailaddress =@emailaddress";
			SqlCommand comn=new SqlCommand(s,conn);
			comn.Parameters.Add(new SqlParameter("@emailaddress",emailaddress == null ? "" : emailaddress));
			try
			{
				conn.Open();
				SqlDataReader mydr=comn.ExecuteReader();
				while(mydr.Read())
					cusid = mydr.GetInt32(0);
				if(cusid==0)
					throw new Exception("Invalid email address");
				mydr.Close();
				// Style 110 formats both dates as mm-dd-yyyy text. Because the query filters on
				// @customerid as well as @orderid, an order id that belongs to another customer
				// returns an empty table instead of that order's rows.
				string strsql="Select pr.modelname,Convert(char(10),coo.orderdate,110)orderdate,"+
				"Convert(char(10),coo.shipdate,110)shipdate,"+
				"od.quantity,od.unitcost,subtotal=od.quantity * od.unitcost from "+
				"checkoutorders coo,orderdetails od,products pr where "+
				"pr.productid =od.productid  and "+
				"coo.orderid = od.orderid and coo.customerid =@customerid and "+
				"od.orderid =@orderid";
				SqlDataAdapter mydataadapter=new SqlDataAdapter(strsql,conn);
				mydataadapter.SelectCommand.Parameters.Add(new SqlParameter("@customerid",cusid));
				mydataadapter.SelectCommand.Parameters.Add(new SqlParameter("@orderid",orderid));
				DataTable mytable=new DataTable("CheckStatus");
				mydataadapter.Fill(mytable);
				return mytable;
			}
			finally
			{
				conn.Close();
			}

		}



	}
}
