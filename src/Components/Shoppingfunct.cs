/*
 * Shopping-cart operations keyed by a cart id string. getshoppingcart picks that id: the signed-in
 * user's name, else the cart cookie, else a fresh GUID written back to that cookie, so an
 * anonymous visitor keeps one cart across requests. The other methods add, list, total, update and
 * remove rows of the shoppingcart table for that id. MigrateCart hands an anonymous cart to an
 * integer cart id through a stored procedure.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;

namespace prjstart.Components
{
	public class Shoppingfunct
     {
		public string getshoppingcart()
		{
			HttpContext context=HttpContext.Current;
			// An empty name means the request is not authenticated.
			if (context.User.Identity.Name != "")
			{
				return context.User.Identity.Name;
			}
			else
			{
				if (context.Request.Cookies["ShoppingCart"] != null)
				{
			
					return context.Request.Cookies["ShoppingCart"].Value;
				}
				else
				{
					Guid tempCartId = Guid.NewGuid();
					// Setting the response cookie makes the next request carry the same id.
					context.Response.Cookies["ShoppingCart"].Value = tempCartId.ToString();
					return tempCartId.ToString();
				}
			}
		}
		/// <summary>
		/// Moves the rows of oldCartId to newCartId through MigrateShoppingCart. Failures propagate
		/// to the caller after the connection closes.
		/// </summary>
		public void MigrateCart(string oldCartId,int newCartId)
		{
			SqlConnection cnn=new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["ConnectionString"]);
			SqlCommand cmd = new SqlCommand("MigrateShoppingCart", cnn);  	
			cmd.CommandType=CommandType.StoredProcedure;
			SqlParameter myParm = new SqlParameter("@OriginalCartId ",SqlDbType.NVarChar,50);
			myParm.Value=oldCartId;
			cmd.Parameters.Add(myParm);
			SqlParameter myParm2 = new SqlParameter("@NewCartId", SqlDbType.Int,50);
			myParm2.Value=newCartId;
			cmd.Parameters.Add(myParm2);   
			try
			{
				cnn.Open();
				cmd.ExecuteNonQuery();
			}
			finally
			{
				cnn.Close();
			}
		}
		/// <summary>
		/// Unlike the other writers, additem catches database errors and only writes them to the
		/// console, so the caller never sees a failed insert.
		/// </summary>
		public void additem(string cartid,int productid,int quantity)
		{
			SqlConnection cnn=new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["ConnectionString"]);
			SqlCommand cmd = new SqlCommand("additemintoshoppingcart",cnn);
			cmd.CommandType=CommandType.StoredProcedure;
			SqlParameter cartidparam = new SqlParameter("@cartid",SqlDbType.VarChar,50);
			cartidparam.Value=cartid;
			cmd.Parameters.Add(cartidparam);
			SqlParameter productidparam = new SqlParameter("@productid",SqlDbType.Int,20);
			productidparam.Value=productid;
			cmd.Parameters.Add(productidparam);
			SqlParameter quantityparam = new SqlParameter("@quantity",SqlDbType.Int,20);
			quantityparam.Value=quantity;
			cmd.Parameters.Add(quantityparam);
			try
			{
				cnn.Open();
				cmd.ExecuteNonQuery();
			}
			catch(Exception ex)
			{
				Console.WriteLine(ex.Message);
			}
			finally
			{
				cnn.Close();
			}
		}
		/// <summary>
		/// Returns one table of the cart's lines sorted by model name, each with totalamount =
		/// quantity * unitcost. A null id is sent as an empty string.
		/// </summary>
		public DataSet fillshoppinggrid(string id)
		{
			 SqlConnection cnn=new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["ConnectionString"]);
             string sqlstr = "Select pr.productid,pr.modelname,pr.modelnumber,sc.quantity,pr.unitcost,(sc.quantity * pr.unitcost)as totalamount from products pr,shoppingcart sc where pr.productid = sc.productid and sc.cartid=@cartid order by modelname";
			 SqlDataAdapter da = new SqlDataAdapter(sqlstr,cnn);
			 da.SelectCommand.Parameters.Add(new SqlParameter("@cartid", id == null ? "" : id));
			 DataSet ds = new DataSet();
			 da.Fill(ds);
			return ds;
		}
		/// <summary>
		/// Returns the cart's grand total as text. An empty cart gives an empty string, because SUM
		/// over no rows is a database null whose ToString is empty.
		/// </summary>
		public string gettotal(string getcartidfortotal)
		{
			string FinalAmount="";
			SqlConnection cnn=new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["ConnectionString"]);
			string finalstr="select finalamount = SUM(pr.unitcost * sc.quantity)from products pr,shoppingcart sc where pr.productid =sc.productid and sc.cartid=@cartid";
			SqlCommand cmd = new SqlCommand(finalstr,cnn);
			cmd.Parameters.Add(new SqlParameter("@cartid", getcartidfortotal == null ? "" : getcartidfortotal));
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
		/// <summary>
		/// Deletes that product's line from the cart. Nothing changes when no row matches.
		/// </summary>
		public void RemoveItem(string cartid,int productid)
		{
			SqlConnection cnn=new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["ConnectionString"]);
			string strsql="Delete from shoppingcart where cartid=@cartid and productid =@productid";
			SqlCommand cmd = new SqlCommand(strsql,cnn);
			cmd.Parameters.Add(new SqlParameter("@cartid", cartid == null ? "" : cartid));
			cmd.Parameters.Add("@productid",SqlDbType.Int).Value=productid;
			try
			{
				cnn.Open();
				cmd.ExecuteNonQuery();
			}
			finally
			{
				cnn.Close();
			}
		}
		/// <summary>
		/// Zero passes the check and is written as is, so the line stays in the cart with quantity
		/// 0. Only negatives throw, before any connection opens.
		/// </summary>
		public void UpdateItem(string cartid,int productid,int quantity)
		{
			// Confirm the quantity is a positive number
			if (quantity < 0)
				throw new Exception("Quantity cannot be a negative number");
			SqlConnection cnn=new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["ConnectionString"]);
			string str2="update shoppingcart set quantity =@quantity where cartid=@cartid and productid=@productid";
			SqlCommand cmd = new SqlCommand(str2,cnn);
			cmd.Parameters.Add("@quantity",SqlDbType.Int).Value=quantity;
			cmd.Parameters.Add(new SqlParameter("@cartid", cartid == null ? "" : cartid));
			cmd.Parameters.Add("@productid",SqlDbType.Int).Value=productid;
			try
			{
				cnn.Open();
				cmd.ExecuteNonQuery();
			}
			finally
			{
				cnn.Close();
			}
		}
	}
}
