/*
 * Greets the "admin" session user, shows the result left by ChangePassword, and builds the
 * change-password link. The link carries the customerid found by matching Session["fullname"]
 * against employees.fullname, and ChangePassword reads it back as its "identity" parameter.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web.UI;
using System.Web;
using System.Web.SessionState;
using System.Configuration;
using System.Data.SqlClient;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using prjstart.Components;

namespace prjstart
{
	/// <summary>
	/// Summary description for adminpage.
	/// </summary>
	public class adminpage : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.HyperLink HyperLink2;
		protected System.Web.UI.WebControls.HyperLink HyperLink4;
		protected System.Web.UI.WebControls.HyperLink HyperLink5;
		protected System.Web.UI.WebControls.HyperLink HyperLink1;
		protected System.Web.UI.WebControls.HyperLink HyperLink3;
		protected System.Web.UI.WebControls.HyperLink hyChangePass;
		protected System.Web.UI.WebControls.Label Welcomemsg;
		SqlConnection objCon=null;

		string id=null;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			
			// Put user code to initialize the page here
			if(Convert.ToString(Session["fullname"])=="admin")
				Welcomemsg.Text = "Welcome "  + Session["fullname"].ToString() ;
			
			// This check runs after the greeting, so a pending "Password Changed" result replaces
			// the welcome text.
			if(Convert.ToString(Session["result"])=="Password Changed")
				Welcomemsg.Text = "Password Changed";
			objCon=new SqlConnection(ConfigurationSettings.AppSettings["ConnectionString"]);
			
			// get user id
			string strQuery = "Select customerid from employees where fullname = @fullname";
			SqlDataAdapter objSqlAdp1=new SqlDataAdapter(strQuery,objCon);
			objSqlAdp1.SelectCommand.Parameters.AddWithValue("@fullname", Convert.ToString(Session["fullname"]));
			DataTable dt=new DataTable();
			// Fill opens and closes objCon itself, so no explicit Open or Close is needed.
			objSqlAdp1.Fill(dt);

			// If several employees share the name, the last row's id wins. With none, id stays
			// null and the link ends in "identity=", which ChangePassword receives as an empty
			// string.
			foreach(DataRow r in dt.Rows)
				id = r["customerid"].ToString();

			// pass cust id in url
			hyChangePass.NavigateUrl = "changepassword.aspx?identity=" + id;
		    


			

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
