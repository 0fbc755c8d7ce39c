/*
 * Provides a date picker. The calendar starts on today's date, and strSelectedDate holds the
 * chosen date as text for the page to render. Page_Load and the calendar's selection event keep
 * that text in step with the calendar.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;


namespace normevex
{
	/// <summary>
	/// Summary description for Parent.
	/// </summary>
	public class Parent : System.Web.UI.Page
	{
		// CONTROLS
		protected System.Web.UI.WebControls.Calendar myCalendar;
		protected System.Web.UI.HtmlControls.HtmlInputButton btnReturnDate;
		protected System.Web.UI.HtmlControls.HtmlInputButton btnCloseWindow;

		// PUBLIC VARIABLES
		public string strFormName="";
		public string strCtrlName="";
		public string strSelectedDate="";
		public string strEditMode="";
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!IsPostBack)
				myCalendar.SelectedDate = DateTime.Now;

			// The format gives a two-digit day, the current culture's abbreviated month name and a
			// four-digit year, separated by slashes.
			strSelectedDate = myCalendar.SelectedDate.ToString("dd/MMM/yyyy");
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
			this.myCalendar.SelectionChanged += new System.EventHandler(this.myCalendar_SelectionChanged);
			this.btnReturnDate.ServerClick += new System.EventHandler(this.btnReturnDate_ServerClick);
			this.btnCloseWindow.ServerClick += new System.EventHandler(this.btnCloseWindow_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	
		public void myCalendar_SelectionChanged(object sender, System.EventArgs e)
		{
			// SelectionChanged fires after Page_Load, which still saw the previous selection, so
			// the text is refreshed here with the newly clicked date.
			strSelectedDate = myCalendar.SelectedDate.ToString("dd/MMM/yyyy");
		}

		private void btnReturnDate_ServerClick(object sender, System.EventArgs e)
		{
			
		}

		private void btnCloseWindow_ServerClick(object sender, System.EventArgs e)
		{
		}
	}
}
