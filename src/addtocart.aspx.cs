/*
 * Has no visible content of its own. Each request adds one unit of the product named by the
 * productId request parameter to the cart of the id from cyvitiadb.getuserid, through
 * Shoppingfunct.additem, and then redirects to ShoppingCart1.aspx. Without a productId it only
 * redirects.
 */
using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using prjstart.Components;

namespace prjstart
{
	/// <summary>
	/// Summary description for addtocart.
	/// </summary>
	public class addtocart : System.Web.UI.Page
	{
		private void Page_Load(object sender, System.EventArgs e)
		{
			 if(Request.Params["productId"]!=null)
             {
				cyvitiadb s=new cyvitiadb();
                string sid=s.getuserid();
                Shoppingfunct ins=new Shoppingfunct(); 
                // A non-numeric productId makes int.Parse throw, so the redirect below is not
                // reached.
                ins.additem(sid,int.Parse(Request.Params["productId"]),1);
               

             }
			  Response.Redirect("ShoppingCart1.aspx");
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
