/*
 * Adds or shows a product category, depending on the Mode and ParentCode query parameters. Each
 * request re-reads them into strMode and strcatid. On a first load, Edit mode reads the category
 * row, copies its name into the text box and locks it, while Add mode clears the box. Saving
 * validates the name, calls adminfunctions.addproductcategories, and redirects to Edit mode with
 * the returned id so the saved category is shown locked. cmdnew restarts in Add mode and Cancel
 * returns to adminpage.aspx.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web.UI;
using System.Web;
using System.Web.SessionState;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Configuration;
using System.Data.SqlClient;


namespace prjstart
{
	/// <summary>
	/// Summary description for addcategories.
	/// </summary>
	public class addcategories : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.TextBox txtCategoryName;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.Label catsuc;
		protected System.Web.UI.WebControls.Button Cancel;
		protected System.Web.UI.WebControls.Button cmdnew;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.Label Label2;

		private string strMode="";
		private string strcatid = "";

		private void Page_Load(object sender, System.EventArgs e)
		{
			DataTable objDtable = new DataTable(); // object for datatable
			

			try
			{
				// get passed parameters
				if (Request.QueryString.Count > 0) 
				{
					// CompareTo(null) on a present string is positive, so a supplied value is
					// copied; ?Mode=Edit&ParentCode=7 gives strMode "Edit" and strcatid "7".
					if (Request.QueryString["ParentCode"].CompareTo(null) == 1) strcatid = Request.QueryString["ParentCode"]; else strcatid = "";
					if (Request.QueryString["Mode"].CompareTo(null) == 1) strMode = Request.QueryString["Mode"]; else strMode = "Add";
				}
				else
				{
					strcatid = "";
					strMode = "Add";
				}

				// Controls are filled only on the first request; on postbacks the text box keeps
				// its posted and view-state values.
				if (!IsPostBack) // Page loaded for first time
				{	
					if (strMode.CompareTo("Edit") == 0)
					{
						objDtable = GetMasterData(); // Get category data to edit
						FillMasterData(objDtable); // Fill category values in to controls
						EnableControls(false);
					}
				
					if (strMode.CompareTo("Add") == 0)
						newCategoryName();
				}
			}
			catch(Exception ex)
			{
				// Any failure while loading is written to the console, and the page renders with
				// whatever was set so far.
				Console.WriteLine(ex.Message);
			}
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
			this.txtCategoryName.TextChanged += new System.EventHandler(this.txtCategoryName_TextChanged);		
			this.cmdnew.Click += new System.EventHandler(this.cmdnew_Click);
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.Cancel.Click += new System.EventHandler(this.Cancel_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private DataTable GetMasterData()
		{
			DataTable objDtable=new DataTable();
			try
			{

				SqlConnection objConn=new SqlConnection(ConfigurationSettings.AppSettings["ConnectionString"]);
				string strQuery="Select categoryid,categoryname from productcategories where categoryid = @categoryid";
				SqlDataAdapter objSqlAdp=new SqlDataAdapter(strQuery,objConn);
				objSqlAdp.SelectCommand.Parameters.AddWithValue("@categoryid", strcatid);
				// Fill opens and closes the connection itself; on error the empty table is
				// returned, which FillMasterData treats as no record.
				objSqlAdp.Fill(objDtable);
			}
			catch(Exception ex)
			{
				Console.WriteLine(ex.Message);
			}
			return objDtable;
		}
		private void newCategoryName()
		{
			ClearControls();
		}
		private void FillMasterData(DataTable cattable)
		{							
			try
			{
				// Only the first row is read, and an empty table leaves the controls unchanged.
				if (cattable.Rows.Count > 0)
				{
					// Load record values to controls
												
					strcatid = cattable.Rows[0][0].ToString(); 
					txtCategoryName.Text = cattable.Rows[0][1].ToString();
						
				}
			}
			catch(Exception ex)
			{
				Console.WriteLine(ex.Message);
			}
		}

		private void ClearControls()
		{	
			txtCategoryName.Text ="";
		}
					
		private void EnableControls(bool blnStatus)
		{			
			txtCategoryName.Enabled = blnStatus;
		}
		private bool validation()
		{



			bool ok = true;
			string errormessage = "";
			
			
			if (txtCategoryName.Text.CompareTo("") == 0)
			{
				errormessage = "Please enter the category name";
				ok = false;
			}
			// show error message
			if (errormessage.CompareTo("") == 1)
			{
                 // The doubled backslash puts a literal \n into the script text, and the
                 // JavaScript string turns it into a line break in the message.
                 errormessage = "The following error/s occured:\\n" + errormessage;
				 RegisterStartupScript("ClosePopUp", "<script>ShowMessage('"+ errormessage + "');</script>") ;
			}
		
			return ok;
			
		}

		private void Button1_Click(object sender, System.EventArgs e)
		{
			if (validation())
			{
				adminfunctions ad=new adminfunctions();
				string catsucess =ad.addproductcategories(txtCategoryName.Text);
				// On a null result no redirect happens and the page re-renders as posted.
				if(catsucess!=null)
				{
                    string id=catsucess;
				    string url="addcategories.aspx?Mode=Edit&ParentCode=";
				    url+=id;
				    Response.Redirect(url);
				}
			}
		
			
			
		}

		private void txtCategoryName_TextChanged(object sender, System.EventArgs e)
		{
		    
		    
		}

		private void Cancel_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("adminpage.aspx");
		}

		private void cmdnew_Click(object sender, System.EventArgs e)
		{
			string strU="";
			try
			{
				// ParentCode=0 keeps both parameters present in the query string that Page_Load
				// reads.
				strU = "addcategories.aspx?Mode=Add&ParentCode=0";
				Response.Redirect(strU);
            
			}
			catch(Exception exx)
			{
				Console.WriteLine(exx.Message);
			}
		}
	}
}
