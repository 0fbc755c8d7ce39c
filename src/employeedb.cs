/*
 * Customer account access through stored procedures. addemployeedetails registers a customer and
 * returns the new id as text, and getemployeedetail reads name, email and password back into an
 * Employee. login returns the customer id the procedure reports. Each call opens and closes its
 * own connection from the ConnectionString app setting.
 */
using System;
using System.Data;
using System.Data.SqlClient;
namespace prjstart
{
     public class Employeedb
	{
		/// <summary>
		/// Database errors are caught and their message is returned in place of the new id, as text
		/// either way.
		/// </summary>
		public string addemployeedetails(string fullname,string email,string password)
		{
			SqlConnection cnn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["ConnectionString"]);
			SqlCommand cmd = new SqlCommand("addempstoredproc",cnn);
			cmd.CommandType=CommandType.StoredProcedure;
			SqlParameter para=new SqlParameter("@FullName",SqlDbType.NVarChar,50);
			para.Value=fullname;
			cmd.Parameters.Add(para);
			SqlParameter para2= new SqlParameter("@Email",SqlDbType.NVarChar,50);
			para2.Value=email;
			cmd.Parameters.Add(para2);
			SqlParameter para3=new SqlParameter("@Password",SqlDbType.NVarChar,50);
			para3.Value=password;
			cmd.Parameters.Add(para3);
			// Declared NVarChar so the string cast below matches. A database null makes that cast
			// throw inside the try, and the method then returns the exception's message.
			SqlParameter param=new SqlParameter("@CustomerID",SqlDbType.NVarChar,50);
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
		/// <summary>
		/// Output values are read after the connection closes. A database null in any of them makes
		/// its string cast throw.
		/// </summary>
		public Employee getemployeedetail(int userid)
		{
			SqlConnection cnn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["ConnectionString"]);
			SqlCommand cmd = new SqlCommand("getemployeedetail",cnn);
			cmd.CommandType=CommandType.StoredProcedure;
			SqlParameter para=new SqlParameter("@userid",SqlDbType.Int,5);
			para.Value=userid;
			cmd.Parameters.Add(para);
			SqlParameter fname=new SqlParameter("@FullName",SqlDbType.NVarChar,50);
			fname.Direction=ParameterDirection.Output;
			cmd.Parameters.Add(fname);
			SqlParameter email=new SqlParameter("@Email",SqlDbType.NVarChar,50);
			email.Direction=ParameterDirection.Output;
			cmd.Parameters.Add(email);
			SqlParameter password=new SqlParameter("@Password",SqlDbType.NVarChar,50);
			password.Direction=ParameterDirection.Output;
			cmd.Parameters.Add(password);
			try
			{
				cnn.Open();
				cmd.ExecuteNonQuery();
			}
			finally
			{
				cnn.Close();
			}
			Employee emp = new Employee();
			emp.FullName=(string)fname.Value;
			emp.Email=(string)email.Value;
			emp.Password=(string)password.Value;
			return emp;
		}
		public int login(string email,string password)
		{
			SqlConnection cnn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["ConnectionString"]);
			SqlCommand cmd = new SqlCommand("employeelogin",cnn);
			cmd.CommandType=CommandType.StoredProcedure;
			SqlParameter para=new SqlParameter("@Email",SqlDbType.NVarChar,50);
			para.Value=email;
			cmd.Parameters.Add(para);
			SqlParameter para2=new SqlParameter("@Password",SqlDbType.NVarChar,50);
			para2.Value=password;
			cmd.Parameters.Add(para2);
			SqlParameter customerid=new SqlParameter("@CustomerID",SqlDbType.Int,4);
			customerid.Direction=ParameterDirection.Output;
			cmd.Parameters.Add(customerid);
			try
			{
				cnn.Open();
				cmd.ExecuteNonQuery();
			}
			finally
			{
				cnn.Close();
			}
			int userid=(int)customerid.Value;
			if(userid==0)
			{
				return 0;
			}
			else
			     return userid;
		}
	}
}
