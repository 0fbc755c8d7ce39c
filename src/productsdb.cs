/*
 * Reads product data from the database named by the ConnectionString app setting. The category
 * list comes back as an open reader whose closing also closes its connection, so the caller must
 * close it after reading. A single product's columns are copied into a ProductDetails and the
 * connection is closed before returning.
 */
using System;
using System.Data;
using System.Data.SqlClient;
namespace prjstart
{
     public class ProductsDB
	{
		public SqlDataReader GetProductCategories()
		{
			SqlConnection cnn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["ConnectionString"]);
			SqlCommand cmd = new SqlCommand("Select categoryid,categoryname from productcategories order by categoryid",cnn);
			cnn.Open();
			return cmd.ExecuteReader(CommandBehavior.CloseConnection);
		}
		public ProductDetails GetProductDetails(int productid)
		{
			SqlConnection cnn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["ConnectionString"]);
			SqlCommand cmd = new SqlCommand("Select modelnumber,modelname,unitcost,description from products where productid=@productid",cnn);
			cmd.Parameters.Add("@productid",SqlDbType.Int).Value=productid;
			ProductDetails details = new ProductDetails();
			cnn.Open();
			SqlDataReader dr = cmd.ExecuteReader();
			// An unknown product id reads no row, so the caller gets a ProductDetails whose fields
			// keep their defaults.
			if(dr.Read())
			{
				details.ModelNumber=dr["modelnumber"].ToString();
				details.ModelName=dr["modelname"].ToString();
				details.UnitCost=Convert.ToDecimal(dr["unitcost"]);
				details.Description=dr["description"].ToString();
			}
			cnn.Close();
			return details;
		}
	}
}
