/*
 * Admin page for adding a product with an image and for viewing an existing product. Page_Load
 * reads Mode and ParentCode from the query string on every request and fills both category lists
 * on first load. It then either loads and locks the product's fields (Edit) or clears them (Add).
 * Saving takes two steps: Submit1 reads and checks the file and keeps the bytes in
 * Session["Image"]; cmdOK then requires that stored image and the text fields, runs addproducts,
 * stores the image through UploadImages on the same connection, and reopens the page in Edit mode.
 */
namespace prjstart
{
	using System;
	using System.ComponentModel;
	using System.Data;
	using System.Data.SqlClient;
	using System.Drawing;
	using System.Web;
	using System.Web.SessionState;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.IO;
	using System.Configuration;

	public class WebForm3 : System.Web.UI.Page
	{
		/// <summary>
		/// Collects upload errors. It starts null, and null plus an empty validation result gives
		/// "", which BinaryReadImage and DisplayMessage both treat as success.
		/// </summary>
		protected string Message;
		protected HttpPostedFile selectedFile;
		protected System.Web.UI.HtmlControls.HtmlInputFile File1;
		protected System.Web.UI.HtmlControls.HtmlInputButton Submit1;
		protected byte[] binaryImagedata = null;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Button cmdOK;
		protected System.Web.UI.WebControls.Button cmdCancel;
		protected System.Web.UI.WebControls.TextBox txtProductCode;
		protected System.Web.UI.WebControls.TextBox txtProductName;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.DropDownList cmbCategoryName;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.TextBox txtunitcost;
		protected System.Web.UI.WebControls.Label Label7;
		protected System.Web.UI.WebControls.TextBox txtproductdescripton;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.Label Messg;
		protected System.Web.UI.WebControls.Label lblImage;
		protected System.Web.UI.WebControls.Label lblImageType;
		protected System.Web.UI.WebControls.Label Label8;
		protected System.Web.UI.WebControls.Label Label221;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Label Label9;
		protected System.Web.UI.WebControls.DropDownList cmbSubCategoryName;
		protected System.Web.UI.WebControls.Button cmdNew;
		protected System.Web.UI.WebControls.Label Label10;
		protected System.Web.UI.WebControls.ImageButton ImageButton1;
		protected System.Web.UI.WebControls.TextBox txtDateAdded;

		private void Page_Load(object sender, System.EventArgs e)
		{
			DataTable masterdata= new DataTable();

			try
			{
				// strproductid and strMode are instance fields, so they must be rebuilt from the
				// query string on every request, postbacks included. Any non-null string compares
				// greater than null, so CompareTo(null) returns 1 exactly when the key has a
				// value.
				if (Request.QueryString.Count > 0)
				{
					if (Request.QueryString["ParentCode"].CompareTo(null)== 1)
						strproductid = Request.QueryString["ParentCode"];
					else
						strproductid = "";

					if (Request.QueryString["Mode"].CompareTo(null)== 1)
						strMode = Request.QueryString["Mode"];
					else
						strMode = "Add";
				}
				else
				{
					strproductid = "";
					strMode = "Add";
				}


				if (!IsPostBack)
				{
					fillCategoryName();
					fillCategorySubName();

					// Edit mode shows the saved product read-only; cmdNew leads back to this page
					// with Mode=Add&ParentCode=0.
					if (strMode.CompareTo("Edit")==0)
					{
						masterdata = GetMasterData();
						FillMasterData(masterdata);
						EnableControls(false);
					}

					if (strMode.CompareTo("Add") == 0)
					{
						newProductName();

					}
					
				}


			}
			catch(Exception ex)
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
			txtProductCode.Text = "";
			// -1 clears the selection instead of selecting the ---Select--- placeholder at index
			// 0.
			cmbCategoryName.SelectedIndex = -1;
			cmbSubCategoryName.SelectedIndex=-1;
			txtproductdescripton.Text = "";
			txtProductName.Text = "";
			txtunitcost.Text = "";
			txtDateAdded.Text="";
		}


		private void FillMasterData(DataTable prodtable)
		{
			try
			{
				// Columns are read by position, in the order of GetMasterData's select: 0
				// productid, 1 categoryid, 2 subcategory id, 3 model number, 4 model name, 5 unit
				// cost, 6 description, 7 date added. The image name in column 8 is not shown. For
				// an unknown id, FindByValue returns null and IndexOf(null) gives -1, so that list
				// is left unselected.
				if (prodtable.Rows.Count > 0)
				{
					strproductid = prodtable.Rows[0][0].ToString();
					cmbCategoryName.SelectedIndex = cmbCategoryName.Items.IndexOf(cmbCategoryName.Items.FindByValue(prodtable.Rows[0][1].ToString()));
					txtProductCode.Text = prodtable.Rows[0][3].ToString();
					cmbSubCategoryName.SelectedIndex = cmbSubCategoryName.Items.IndexOf(cmbSubCategoryName.Items.FindByValue(prodtable.Rows[0][2].ToString()));
					txtProductName.Text = prodtable.Rows[0][4].ToString();
					txtunitcost.Text = prodtable.Rows[0][5].ToString();
					txtproductdescripton.Text = prodtable.Rows[0][6].ToString();
					txtDateAdded.Text=prodtable.Rows[0][7].ToString();


				}

			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.Message);
			}
		}

		
		private void fillCategoryName()
		{
			
			SqlConnection myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["ConnectionString"]);
			SqlCommand comn = new SqlCommand("Select categoryid,categoryname from productcategories",myConn);
			myConn.Open();
            // CloseConnection ties the connection to the reader, so closing the reader after
            // DataBind also closes myConn.
            SqlDataReader mycom = comn.ExecuteReader(CommandBehavior.CloseConnection);
			cmbCategoryName.DataSource = mycom;
			cmbCategoryName.DataBind();
			mycom.Close();
			// The placeholder is inserted after DataBind, because binding would otherwise replace
			// it with the bound rows.
			cmbCategoryName.Items.Insert(0,"---Select---");
      	}



		private void fillCategorySubName()
		{
			string strsql = "Select internalproductsubcategoryid,categorysubname from productsubcategory";
        
			SqlConnection myConn2 = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["ConnectionString"]);
			SqlDataAdapter myCommand = new SqlDataAdapter(strsql,myConn2);
			
			DataSet myds = new DataSet();
			// Fill opens and closes the connection itself, which is why myConn2 is never opened
			// here. This loads every subcategory; cmbCategoryName_SelectedIndexChanged later
			// narrows the list to one category.
			myCommand.Fill(myds,"productsubcategory");

			cmbSubCategoryName.DataSource = myds.Tables["productsubcategory"].DefaultView;
			cmbSubCategoryName.DataBind();
			cmbSubCategoryName.Items.Insert(0,"---Select---");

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
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.cmbCategoryName.SelectedIndexChanged += new System.EventHandler(this.cmbCategoryName_SelectedIndexChanged);
			this.txtDateAdded.TextChanged += new System.EventHandler(this.txtDateAdded_TextChanged);
			this.ImageButton1.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton1_Click);
			this.cmdNew.Click += new System.EventHandler(this.cmdNew_Click);
			this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
			this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
			this.Submit1.ServerClick += new System.EventHandler(this.Submit1_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void BinaryReadImage()
		{

			try
			{
				// Session["Image"] is removed before validation, so a rejected file never leaves
				// an earlier image behind for cmdOK to save.
				selectedFile = File1.PostedFile;
				binaryImagedata = new byte[selectedFile.ContentLength];
				selectedFile.InputStream.Read(binaryImagedata,0,selectedFile.ContentLength);
				Session.Remove("Image");
                
				lblImage.Text = selectedFile.FileName;
				lblImageType.Text = selectedFile.ContentType;
				Message +=validation(selectedFile); 
				// Only a file with no validation messages is stored; chkimgupload later treats a
				// missing session entry as "no image".
				if (Message == "")
					Session.Add("Image",binaryImagedata);
			}
			catch
			{
				// Any exception lands here, including the one Image.FromStream raises for bytes
				// that are not a readable image, such as a zero-length upload.
				Message +=  "Binary Read Failed<BR>";
				
			}

		}

		private String validation(HttpPostedFile selectedFile )
		{
			String message="";
			if( selectedFile.ContentLength == 0)
				message +="0 length file ";

			// The content type is the one the browser reported for the file. gif and the three
			// jpeg spellings are accepted, compared in lower case.
			if ( selectedFile.ContentType.ToLower() != "image/gif" &&
				selectedFile.ContentType.ToLower()!= "image/jpg" &&
				selectedFile.ContentType.ToLower()!= "image/jpeg" &&
				selectedFile.ContentType.ToLower() != "image/pjpeg")
				message+="Invalid filetype<BR>";

			System.Drawing.Image img;
			// Decodes the bytes already copied into the binaryImagedata field, not the parameter's
			// stream, so BinaryReadImage must fill that field first. An image of 3001 by 200 fails
			// on width alone.
			img = System.Drawing.Image.FromStream(new MemoryStream(binaryImagedata));
			
			if (img.Height > 3000 || img.Width > 3000)
				message+="Invalid Image Size<BR>";
			return message;
		}

		private void UploadToDB(ref  SqlCommand  sqlCommand, int ProductId)
		{
			// The caller's command is reused on its already open connection. Clearing the
			// addproducts parameters and deriving those of UploadImages from the server replaces
			// them before the four values are set.
			sqlCommand.Parameters.Clear();
			sqlCommand.CommandType = CommandType.StoredProcedure;
			sqlCommand.CommandText = "UploadImages";
            sqlCommand.CommandType = CommandType.StoredProcedure;

			SqlCommandBuilder.DeriveParameters(sqlCommand);
			// Session["Image"] holds the bytes BinaryReadImage accepted; the name and type come
			// from the labels it filled.
			sqlCommand.Parameters["@Image"].Value = Session["Image"];
			sqlCommand.Parameters["@ImageName"].Value =lblImage.Text;
			sqlCommand.Parameters["@ImageType"].Value=lblImageType.Text;
			sqlCommand.Parameters["@ProductId"].Value=ProductId;
		
			sqlCommand.ExecuteNonQuery();
		}

		private void DisplayMessage()
		{
			// The label shows one fixed failure text; the detailed messages collected in Message
			// are not displayed.
			if (Message!="")
				Messg.Text="Uploading Image file failed";
		}

		private void Submit1_ServerClick(object sender, System.EventArgs e)
		{
			BinaryReadImage();
			DisplayMessage();
		}

		private void cmdOK_Click(object sender, System.EventArgs e)
		{
			SqlConnection myConn3 = null;
			try
			{

				// && short-circuits, so when no image is stored the field checks and their alert
				// are skipped.
				if (chkimgupload() && validcontrols())
				{
					myConn3 = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["ConnectionString"]);
					myConn3.Open();
					SqlCommand myCommand = new SqlCommand("addproducts",myConn3);
					myCommand.CommandType = CommandType.StoredProcedure;
					// DeriveParameters asks the server for the procedure's parameter list, so the
					// names set below must match it. @productID goes in as 0, and its value after
					// execution is whatever the procedure left there.
					SqlCommandBuilder.DeriveParameters(myCommand);
					myCommand.Parameters["@productID"].Value =0;
					myCommand.Parameters["@CategoryID"].Value = cmbCategoryName.SelectedItem.Value ;
					myCommand.Parameters["@internalproductsubcategoryid"].Value =  cmbSubCategoryName.SelectedItem.Value ;
					myCommand.Parameters["@ModelNumber"].Value = txtProductCode.Text ;
					myCommand.Parameters["@ModelName"].Value = txtProductName.Text;
					myCommand.Parameters["@UnitCost"].Value = txtunitcost.Text ;
					myCommand.Parameters["@Description"].Value = txtproductdescripton.Text;
					myCommand.Parameters["@DateAdded"].Value = txtDateAdded.Text;
					
					int valofrec=myCommand.ExecuteNonQuery();
					// The id is read and cast before UploadToDB runs, which matters because
					// UploadToDB clears this command's parameters.
					UploadToDB(ref myCommand,(int)myCommand.Parameters["@productID"].Value);
					// valofrec is the affected-row count from ExecuteNonQuery; a nonzero count
					// reopens this page in Edit mode for the new product id.
					if (valofrec != 0)
					{
						string popstr = myCommand.Parameters["@productID"].Value.ToString();
						string newstr="WebForm3.aspx?Mode=Edit&ParentCode="; 
						newstr += popstr;
						Response.Redirect(newstr);
					}
				}
            
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.Message);	
				Messg.Text="Saving the product failed";
			}
			finally
			{
				// Open is inside the try, so the connection may still be null here when a check
				// failed or the constructor threw.
				if (myConn3!= null)
					myConn3.Close();
			}
		}

		private void EnableControls(bool blnStatus)
		{
			txtProductCode.Enabled = blnStatus;
			txtProductName.Enabled = blnStatus;
			txtunitcost.Enabled = blnStatus;
			txtproductdescripton.Enabled = blnStatus;
			cmbCategoryName.Enabled = blnStatus;
			cmbSubCategoryName.Enabled = blnStatus;
			txtDateAdded.Enabled=blnStatus;
		}

		private void cmdCancel_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("adminpage.aspx");
		}

		private DataTable GetMasterData()
		{
			DataTable masterdata = new DataTable();
			try
			{
				SqlConnection myConn1 = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["ConnectionString"]);
				string strsql = "Select pr.productid,pr.categoryid,pr.internalproductsubcategoryid,"+
					"pr.modelnumber,pr.modelname,pr.unitcost,pr.description,pr.dateadded,im.imagename "+
					"from products pr,images im where pr.productid = im.productid and pr.productid =@productid";

				SqlDataAdapter mykey = new SqlDataAdapter(strsql,myConn1);
				// productid is passed as a string parameter. The inner join with images means a
				// product with no image row returns no rows, and the form stays empty.
				mykey.SelectCommand.Parameters.Add(new SqlParameter("@productid", strproductid == null ? "" : strproductid));

				mykey.Fill(masterdata);
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.Message);	
			}

			// Any failure is written to the console and an empty table is returned, which
			// FillMasterData skips.
			return masterdata;
		}


		private bool chkimgupload()
		{

			// Convert.ToString of a missing session entry is "", which registers the client-side
			// callme() script and stops the save. A stored byte array converts to a non-empty type
			// name, so Label2 shows that text, not the image.
			Label2.Text=Convert.ToString(Session["Image"]);
			if(Label2.Text == "")
			{
				RegisterStartupScript("chkup","<script>callme();</script>");
				return false;
			}
			else
				return true;
		}
	
		private bool validcontrols()
		{
			bool blval = true;
			string msg = "";
			if(txtProductCode.Text.CompareTo("") == 0)
			{
				// \\n puts a backslash-n into the text, which the JavaScript string literal in the
				// callerr call turns into a line break.
				msg =  "Please enter the product code.\\n";

				blval = false;
			}
             
			if(txtProductName.Text.CompareTo("") == 0)
			{

				msg += "Please enter the product name.\\n";

				blval = false;
			}

			if(txtunitcost.Text.CompareTo("") == 0)
			{

				msg += "Please enter the unit cost.\\n";

				blval = false;
			}
       
			
			// A non-empty string compares greater than "", so CompareTo gives 1 whenever at least
			// one message was added. For example, a missing name and a missing cost produce two
			// lines in one callerr alert.
			if(msg.CompareTo("") == 1)
				RegisterStartupScript("Callerr","<script>callerr('"+msg+"')</script>");
			return blval;

		}

		private void cmbCategoryName_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				string strsql = "Select internalproductsubcategoryid,categorysubname from productsubcategory "+
					"where categoryid =@categoryid";

				SqlConnection myConn2 = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["ConnectionString"]);
				SqlDataAdapter myCommand = new SqlDataAdapter(strsql,myConn2);
				// Uses the selected category's value, so picking a category replaces the full
				// subcategory list with only that category's subcategories, followed by the
				// placeholder again.
				myCommand.SelectCommand.Parameters.Add(new SqlParameter("@categoryid", cmbCategoryName.SelectedItem.Value));

				DataSet myds = new DataSet();
				myCommand.Fill(myds,"productsubcategory");

				cmbSubCategoryName.DataSource = myds.Tables["productsubcategory"].DefaultView;
				cmbSubCategoryName.DataBind();
				cmbSubCategoryName.Items.Insert(0,"---Select---");

			}
			catch(Exception ex)
			{
				Console.WriteLine(ex.Message);	
			}
		}

		private void cmdNew_Click(object sender, System.EventArgs e)
		{
			string newstr="";
			try
			{
				newstr="WebForm3.aspx?Mode=Add&ParentCode=0"; 
				Response.Redirect(newstr);

			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.Message);
			}
		}

		private void ImageButton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			try
			{
				// Registers a client script that calls CallDatePopup for txtDateAdded with the two
				// numeric arguments shown.
				RegisterStartupScript("DatePopupPopUp","<script>CallDatePopup('txtDateAdded','200','290');</script>");

			}
					catch (Exception ex)
			{
				Console.WriteLine(ex.Message);
			}
		}

		private void txtDateAdded_TextChanged(object sender, System.EventArgs e)
		{
		
		}

		/// <summary>
		/// Both fields are rebuilt by Page_Load on every request. strproductid also selects the row
		/// in GetMasterData and is overwritten by FillMasterData.
		/// </summary>
		private string strproductid = "";
		private string strMode = "";
	}
}
