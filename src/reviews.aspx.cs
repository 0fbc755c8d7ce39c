/*
 * Lets a visitor write a review of the product named by productID, and shows a saved review
 * read-only. Page_Load runs on every request: it looks up the model name and keeps the product id
 * in ViewState for the button handlers. On first load it also reads Mode and ParentCode from the
 * query string. Edit loads the review whose id is in ParentCode and locks the fields, while Add
 * clears them. cmbSend_Click saves through the addReviews stored procedure and reloads the page in
 * Edit mode for the new review.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Configuration;
namespace prjstart {
    /// <summary>
	/// Summary description for reviews.
	/// </summary>
	public class ReviewPage : System.Web.UI.Page {
		#region Component designer generated variables
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Button cmbSend;
		protected System.Web.UI.WebControls.Button cmdCancel;
		protected System.Web.UI.WebControls.TextBox txtCustomerName;
		protected System.Web.UI.WebControls.TextBox txtEmail;
		protected System.Web.UI.WebControls.DropDownList cmbRating;
		protected System.Web.UI.WebControls.TextBox txtComments;
		protected System.Web.UI.WebControls.Label lblModelName;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Button cmdnew;
		protected System.Web.UI.WebControls.Label lblMsg;

		private string strproductid="";
		private string strMode="";
		#endregion

		private void Page_Load(object sender, System.EventArgs e) {
			int productid;
			ProductsDB obj=new ProductsDB();
			productid=int.Parse(Request.Params["productID"]);
			lblModelName.Text=obj.GetProductDetails(productid).ModelName;
			// This is set on every load, postbacks included, and the click handlers read it back
			// because they run after Load.
			ViewState["proid"]=productid;
			lblMsg.Text="Emall welcomes you to review the product " +lblModelName.Text + " After you complete your personal details click on the Send button";
				
			System.Data.DataTable dt =new DataTable();
			try
			{
				
				if (Request.QueryString.Count  > 0){
					// CompareTo(null) gives a positive result for any string. If ParentCode or
					// Mode is absent, the call on null throws and the catch below takes it;
					// strMode then stays empty and neither branch runs.
					if (Request.QueryString["ParentCode"].CompareTo(null) == 1 ) 
						strproductid = Request.QueryString["ParentCode"];
					else
						strproductid = "";
					
					if (Request.QueryString["Mode"].CompareTo(null) == 1 )
						strMode = Request.QueryString["Mode"];
					else 
						strMode = "Add";						
				}
				else
				{
					strproductid  = "";
					strMode = "Add";
				}
				

				// This is skipped on postback, so the values the user typed are not cleared or
				// overwritten before the Send handler reads them.
				if (IsPostBack == false)
				{
					if(strMode.CompareTo("Edit") == 0) {
						dt = GetMasterData();						
						FillMasterData(dt);
						EnableControls(false);
					}

					if(strMode.CompareTo("Add") == 0)
						newProductName();
				}
			}
			catch(System.Exception ex)
			{
				Console.WriteLine(ex.Message);
			}

		}
		private void newProductName()
		{
			ClearControls();		
		}
		private void ClearControls()
		{
			txtEmail.Text = "";					
			cmbRating.SelectedIndex = -1;
			txtComments.Text = "";
			txtCustomerName.Text = "";
			txtEmail.Text = "";
		}
	
		private void EnableControls(bool blnStatus) {
			txtComments.Enabled=blnStatus;
			txtCustomerName.Enabled=blnStatus;		
			txtEmail.Enabled=blnStatus;
			cmbRating.Enabled=blnStatus;
		}

		private void FillMasterData(System.Data.DataTable prodtable)
		{
			try
			{
				if (prodtable.Rows.Count > 0){					
					// Columns follow the select order: 0 reviewid, 2 customername, 3
					// customeremail, 4 rating, 5 comments.
					strproductid = prodtable.Rows[0][0].ToString();
					txtCustomerName.Text = prodtable.Rows[0][2].ToString();	
					txtEmail.Text = prodtable.Rows[0][3].ToString();																							
					// FindByText returns null when no item matches the stored rating, and
					// IndexOf(null) then gives -1, which leaves nothing selected.
					cmbRating.SelectedIndex = cmbRating.Items.IndexOf(cmbRating.Items.FindByText(prodtable.Rows[0][4].ToString()));										
					txtComments.Text = prodtable.Rows[0][5].ToString();
				}
			}
			catch(System.Exception ex)
			{
				Console.WriteLine(ex.Message);
			}
		}
		private System.Data.DataTable GetMasterData()
		{
			System.Data.DataTable dt = new DataTable();
			try
			{
				
				SqlConnection con = new SqlConnection(ConfigurationSettings.AppSettings["ConnectionString"]);
			
				string mSQL = "Select pr.reviewid,pr.productid,pr.customername,pr.customeremail,pr.rating,pr.comments from productreviews pr where pr.reviewid = @reviewid";

						
				SqlDataAdapter SQLSelect=  new SqlDataAdapter(mSQL,con);
				// In Edit mode ParentCode holds a review id, so strproductid is matched against
				// reviewid here.
				SQLSelect.SelectCommand.Parameters.AddWithValue("@reviewid",strproductid);

				SQLSelect.Fill(dt);
			}
			catch(System.Exception ex)
			{
				Console.WriteLine(ex.Message);
			}
			
			return dt;
		}
		#region Web Form Designer generated code
		
		/// <summary>
		/// OnInit
		/// </summary>
		/// <param name="e"></param>
		protected override void OnInit(EventArgs e) {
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
		private void InitializeComponent() {
			this.cmbSend.Click += new System.EventHandler(this.cmbSend_Click);
			this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
			this.cmdnew.Click += new System.EventHandler(this.cmdnew_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}

		#endregion

		private void cmbSend_Click(object sender, System.EventArgs e) {


			int iproductid = System.Convert.ToInt32(ViewState["proid"]);
	
			SqlConnection con = new SqlConnection(ConfigurationSettings.AppSettings["ConnectionString"]);
		
			// The connection must be open before DeriveParameters, which asks the server for the
			// procedure's parameter list.
			con.Open();

			SqlCommand cmd= new SqlCommand("addReviews",con);

			cmd.CommandType=CommandType.StoredProcedure;

			SqlCommandBuilder.DeriveParameters(cmd);

			// @ReviewID is read back after the call, so the new review's id comes from the
			// procedure through this parameter.
			cmd.Parameters["@ReviewID"].Value=0;
			cmd.Parameters["@productid"].Value=iproductid;
			cmd.Parameters["@CustomerName"].Value=txtCustomerName.Text;
			cmd.Parameters["@CustomerEmail"].Value=txtEmail.Text;
			cmd.Parameters["@Rating"].Value=cmbRating.SelectedItem.Text;
			cmd.Parameters["@Comments"].Value=txtComments.Text;
			
			try
			{
				int Ret_id = cmd.ExecuteNonQuery();
				if (Ret_id != 0)
				{
					string Rev_ID =cmd.Parameters["@ReviewID"].Value.ToString();
					// For product 7 and new review 42, this gives
					// ReviewPage.aspx?Mode=Edit&productID=7&ParentCode=42.
					string strURL = "ReviewPage.aspx?Mode=Edit&productID=" + iproductid + "&ParentCode="; 						
					strURL +=Rev_ID;
					Response.Redirect(strURL);				
				}                            
		}
			catch(System.Exception ex)
			{
				Console.WriteLine(ex.Message);
			}
			finally
			{
				// This also runs when Redirect ends the request by throwing, so the connection is
				// closed on that path too.
				con.Close();
			}
		}

		private void cmdnew_Click(object sender, System.EventArgs e) {

			string strURL="";
			try
			{	
				int iproductid = System.Convert.ToInt32(ViewState["proid"]);
				// ParentCode=0 with Mode=Add makes Page_Load clear the fields for a fresh review.
				strURL = "ReviewPage.aspx?Mode=Add&productID=" + iproductid + "&ParentCode=0"; 		

				Response.Redirect(strURL);
			}
			catch(System.Exception ex)
			{
				Console.WriteLine(ex.Message);
			}
		}

		private void cmdCancel_Click(object sender, System.EventArgs e)
		{
			int iproductid = System.Convert.ToInt32(ViewState["proid"]);
			Response.Redirect("http://localhost/prjstart/productdetails.aspx?productID="+iproductid);
			
		}
	}
}
