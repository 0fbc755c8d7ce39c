/*
 * Handles the final checkout step. The first load shows the cart grid and grand total for the
 * current user's id, and Button1 validates the card number against the type chosen in cmbCard. A
 * valid card places the order through FinalOrders.finalorder with the signed-in name and the cart
 * id, shows the returned order number and hides the payment controls. An invalid card only shows a
 * cancellation message.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using prjstart.Components;



namespace prjstart
{
	/// <summary>

	/// Summary description for checkoutpage.
	/// </summary>
	public class checkoutpage : System.Web.UI.Page
	
	{
		

		protected System.Web.UI.WebControls.Label txtMessg ;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.DataGrid dgShoppingCart;
		protected System.Web.UI.WebControls.Label lblTotal;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.TextBox txtCardNumber;
		protected System.Web.UI.WebControls.DropDownList cmbCard;
		protected System.Web.UI.WebControls.Label lblCardType;
		protected System.Web.UI.WebControls.Label lblCardNumber;
		protected System.Web.UI.WebControls.Label Messg;

		private void Page_Load(object sender, System.EventArgs e)
		{
			
			// The grid is bound only on the first request; on postback it keeps its rows from view
			// state.
			if (! IsPostBack) 
			{
                 Messg.Text = "Welcome to the final stage of your order completion.Please make sure all the items are correct, validate your card  and then click on Submit";
                 BindDataGrid();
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
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void Button1_Click(object sender, System.EventArgs e)
		{
		    
		    Creditcardvalidation ac=new Creditcardvalidation();
		    // The selected text must match "MasterCard", "AmericanExpress" or "Visa" exactly to
		    // get the per-type length and prefix checks; any other text gets only the checksum.
		    ac.cardtype=cmbCard.SelectedItem.Text;
		    
		    if(ac.validate(ac.cardtype,txtCardNumber.Text))
		    {
				cyvitiadb x=new cyvitiadb();
				string cid=x.getuserid();
				string empid=User.Identity.Name;

				// Both ids must be non-null; otherwise a valid card leaves the message and
				// controls as they were.
				if(cid!=null && empid!=null)
				{
					FinalOrders y=new FinalOrders();
					int orderno=y.finalorder(empid,cid);
                    Messg.Text= "Card validated.Thank you for purchasing .Your order number is "+orderno; 
					Button1.Visible=false;
					lblCardType.Visible=false;
					lblCardNumber.Visible=false;
					cmbCard.Visible=false;
					txtCardNumber.Visible=false;
				}
		    }
		    else 
				Messg.Text="Order cancelled.Card not validated.Please insert a valid card number";
		}
		
		public void  BindDataGrid()
		{
			cyvitiadb x=new cyvitiadb();
			string cid=x.getuserid();
			Shoppingfunct ew=new Shoppingfunct();
			DataSet dstemp=ew.fillshoppinggrid(cid);
			dgShoppingCart.DataSource = dstemp;
			dgShoppingCart.DataBind();
			// The value from gettotal is appended as it is, after the " Rs " prefix.
			lblTotal.Text="Grand Total " +" Rs "+ ew.gettotal(cid);
			
		}
		private void cmbCard_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		    Session["cardselect"]=cmbCard.SelectedItem.Text;
		}


	}
}
