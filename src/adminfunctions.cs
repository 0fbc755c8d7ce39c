/*
 * Adds product categories and subcategories through stored procedures and returns the new id from
 * an output parameter as text. Any database error is caught and its message returned in place of
 * the id. Both come back as strings, so the return type alone does not tell them apart.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace prjstart
{
	public class adminfunctions
	{
		public string addproductcategories(string Categoryname)
		{
			SqlConnection cnn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["ConnectionString"]);
			SqlCommand cmd = new SqlCommand("addproductcategories",cnn);
			cmd.CommandType=CommandType.StoredProcedure;
			SqlParameter para=new SqlParameter("@CategoryName",SqlDbType.NVarChar,50);
			para.Value=Categoryname;
			cmd.Parameters.Add(para);
			// If the procedure leaves this output null, the string cast throws and the catch
			// returns that exception's message.
			SqlParameter param=new SqlParameter("@CategoryID",SqlDbType.NVarChar,50);
			param.Direction=ParameterDirection.Output;
			cmd.Parameters.Add(param);
			try
			{
				cnn.Open();
				cmd.ExecuteNonQuery();
				return (string)param.Value;
			}
			catch(Exception e)
			{
				return e.Message;
			}
			finally
			{
				cnn.Close();
			}
		}
		public string addproductsubcategories(string Categoryid,string SubCategoryname)
		{
			SqlConnection cnn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["ConnectionString"]);
			SqlCommand cmd = new SqlCommand("addproductsubcategories",cnn);
			cmd.CommandType=CommandType.StoredProcedure;
			SqlParameter para=new SqlParameter("@CategorySubName",SqlDbType.NVarChar,50);
			para.Value=SubCategoryname;
			cmd.Parameters.Add(para);
			SqlParameter para2=new SqlParameter("@CategoryID",SqlDbType.Int,50);
			// Categoryid is a string given to an Int parameter, so it must hold digits or the call
			// fails and the catch returns the error text.
			para2.Value=Categoryid;
			cmd.Parameters.Add(para2);
			SqlParameter param=new SqlParameter("@internalsubcategoryid",SqlDbType.NVarChar,50);
			param.Direction=ParameterDirection.Output;
			cmd.Parameters.Add(param);
			try
			{
				cnn.Open();
				cmd.ExecuteNonQuery();
				return (string)param.Value;
			}
			catch(Exception e)
			{
				return e.Message;
			}
			finally
			{
				cnn.Close();
			}
		}
	}
}
