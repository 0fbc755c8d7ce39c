/*
 * Builds a sales summary report when cmdGenerate is clicked. A fixed query totals the ordered
 * quantity and value per product, model and unit cost, and ReportingClass.CreateReport runs it
 * under the report name picked in cmbReport. CreateReport returns a string, and an empty one is
 * treated as failure.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using  prjstart.Components;

namespace prjstart
{
	/// <summary>
	/// Summary description for DispReport.
	/// </summary>
	public class DispReport : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DropDownList cmbReport;
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Button cmdGenerate;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Put user code to initialize the page here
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
			this.cmdGenerate.Click += new System.EventHandler(this.cmdGenerate_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void cmdGenerate_Click(object sender, System.EventArgs e)
		{
			string strFileStored = "";
			// Executing Query to populate Report Table
			string strQuery = "select od.productid, od.unitcost,pr.modelname,sum(od.quantity)as Quantity,(od.unitcost * sum(od.quantity))as Subtotal " +
				"from orderdetails od,products pr where pr.productid = od.productid group by pr.modelname,od.unitcost,od.productid";

			// Getting Report Name
			string strReport = cmbReport.SelectedItem.Text;
			// Calling CreateReport method to populate Table and Generate report

			ReportingClass objRp = new ReportingClass();

            
			strFileStored = objRp.CreateReport(strQuery,strReport);
			// Only an empty string counts as failure, and the success text names a fixed folder
			// whatever value comes back.
			if (strFileStored != "")
				lblMessage.Text = "Report successfully stored in c:\\finalreport folder";
			else
				lblMessage.Text = "Some error in generating the report";
				
		}
	}
}
