/*
 * Data access for placed orders. It reads one order's header and lines through a stored procedure,
 * and builds an adapter that lists a customer's orders with their summed totals. It also turns a
 * cart into an order: finalorder stamps the current time as order date and asks
 * Calculateshippingdate for a ship date before calling the finalOrders procedure, which hands back
 * the new order id. Each method opens its own connection from the ConnectionString app setting.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace prjstart.Components
{
	public class FinalOrders
	{
		/// <summary>
		/// Fills the OrderItems table from listordersdetail, then copies the date and total output
		/// parameters into an orderdetails object. It returns null whenever the ship date output is
		/// a database null. customerID must parse as an integer or Int32.Parse throws before any
		/// query runs.
		/// </summary>
		public orderdetails GetOrderDetails(int orderID, string customerID)
		{
			SqlConnection cnn=new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["ConnectionString"]);
			SqlDataAdapter myCommand = new SqlDataAdapter("listordersdetail",cnn);
			myCommand.SelectCommand.CommandType=CommandType.StoredProcedure;
			SqlParameter orderidParameter = new SqlParameter("@OrderID",SqlDbType.Int,4);
			orderidParameter.Value=orderID;
			myCommand.SelectCommand.Parameters.Add(orderidParameter);
			SqlParameter custidparameter=new SqlParameter("@CustomerID",SqlDbType.Int,4);
			custidparameter.Value=Int32.Parse(customerID);
			myCommand.SelectCommand.Parameters.Add(custidparameter);
			SqlParameter ord_date_param=new SqlParameter("@OrderDate",SqlDbType.DateTime,8);
			ord_date_param.Direction=ParameterDirection.Output;
			myCommand.SelectCommand.Parameters.Add(ord_date_param);
			SqlParameter sh_date_param=new SqlParameter("@ShipDate",SqlDbType.DateTime,8);
			sh_date_param.Direction=ParameterDirection.Output;
			myCommand.SelectCommand.Parameters.Add(sh_date_param);
			SqlParameter total_amount_pa=new SqlParameter("@OrderTotal",SqlDbType.Money,8);
			total_amount_pa.Direction=ParameterDirection.Output;
			myCommand.SelectCommand.Parameters.Add(total_amount_pa);
			DataSet ds = new DataSet();
			// Output parameters hold their values only after Fill has run the procedure and
			// finished reading its results.
			myCommand.Fill(ds,"OrderItems");
			if(sh_date_param.Value !=System.DBNull.Value)
			{
				orderdetails myorder= new orderdetails();
				myorder.OrderDate=(DateTime)ord_date_param.Value;
				myorder.ShipDate=(DateTime)sh_date_param.Value;
				myorder.OrderTotal=(Decimal)total_amount_pa.Value;
				myorder.OrderItems=ds;
				return myorder;
			}
			else
				return null;
		}
		/// <summary>
		/// Returns the adapter unfilled, so the caller runs the query. Each row sums quantity *
		/// unitcost over that order's lines, e.g. 2 at 150 plus 1 at 100 gives 400.
		/// </summary>
		public SqlDataAdapter getCustomerOrders(string custid)
		{
			SqlConnection cnn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["ConnectionString"]);
			string sqlstr = "Select cout.orderid,cout.customerid,cast(sum(od.quantity * od.unitcost)as money) as totalorders ,cout.orderdate,cout.shipdate from checkoutorders cout,orderdetails od where od.orderid = cout.orderid group by customerid,cout.orderid,cout.orderdate,cout.shipdate having cout.customerid=@custid";
			SqlDataAdapter da=new SqlDataAdapter(sqlstr,cnn);
			da.SelectCommand.Parameters.Add(new SqlParameter("@custid", custid == null ? "" : custid));
			return da;
		}
		/// <summary>
		/// Returns the order id that finalOrders sets as output. The int cast throws if that output
		/// comes back as a database null.
		/// </summary>
		public int finalorder(string customerid,string cartid)
		{
			SqlConnection cnn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["ConnectionString"]);
			SqlCommand cmd = new SqlCommand("finalOrders",cnn);
			cmd.CommandType=CommandType.StoredProcedure;
			SqlParameter custidparam=new SqlParameter("@customerid",SqlDbType.Int,4);
			custidparam.Value=Int32.Parse(customerid);
			cmd.Parameters.Add(custidparam);
			SqlParameter cartidparam=new SqlParameter("@cartid",SqlDbType.NVarChar,50);
			cartidparam.Value=cartid;
			cmd.Parameters.Add(cartidparam);
			SqlParameter orddateparam=new SqlParameter("@orderdate",SqlDbType.DateTime,10);
			orddateparam.Value=System.DateTime.Now;
			cmd.Parameters.Add(orddateparam);
			SqlParameter shipdateparam=new SqlParameter("@shipdate",SqlDbType.DateTime,10);
			shipdateparam.Value=Calculateshippingdate(customerid,cartid);
			cmd.Parameters.Add(shipdateparam);
			SqlParameter orderidparam=new SqlParameter("@orderid",SqlDbType.Int,4);
			orderidparam.Direction=ParameterDirection.Output;
			cmd.Parameters.Add(orderidparam);
			try
			{
				cnn.Open();
				cmd.ExecuteNonQuery();
			}
			finally
			{
				cnn.Close();
			}
			return (int)orderidparam.Value;
		}
		/// <summary>
		/// Next's upper bound is exclusive, so the offset is 0, 1 or 2 whole days added to the
		/// current time.
		/// </summary>
		public DateTime Calculateshippingdate(string customerid,string cartid)
		{
			Random rand = new Random(); // to set the shipping order
			double day = rand.Next(0,3);
			return DateTime.Now.AddDays(day);
		}
    }
}
