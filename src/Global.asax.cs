using System;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Configuration;
using System.Data.SqlClient;

namespace prjstart {
	/// <summary>
	/// Summary description for Global.
	/// </summary>
	public class Global : System.Web.HttpApplication {
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public Global() {
			InitializeComponent();
		}	
		
		#region Application event hanlder code (Do not modify)
		//This section contains event handlers that respond to events raised 
		//by the Application object.

		private static string strCon ="";
		/// <summary>
		/// No startup work is done here. Each page reads the connection string from app settings
		/// itself.
		/// </summary>
		protected void Application_Start(Object sender, EventArgs e) {
		}
 
		protected void Session_Start(Object sender, EventArgs e) {
			// strCon is static, so every new session overwrites the one shared value. This throws
			// if the ConnectionString key is missing.
			strCon=ConfigurationSettings.AppSettings["ConnectionString"].ToString();

		
		}

		protected void Application_BeginRequest(Object sender, EventArgs e) {
		
		}

		protected void Application_EndRequest(Object sender, EventArgs e) {
			
		}

		protected void Application_AuthenticateRequest(Object sender, EventArgs e) {
		
		}

		protected void Application_Error(Object sender, EventArgs e) {
		}

		protected void Session_End(Object sender, EventArgs e) {
		}

		protected void Application_End(Object sender, EventArgs e) {
		}
		#endregion

			#region Web Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {    
			//
			// Global
			//
			this.components = new System.ComponentModel.Container();
		}
		#endregion
	}
}
