/*
 * Turns a SQL query into a PDF file. CreateReport runs the query through getData, loads the .rpt
 * named by FileName from a fixed reports folder, and binds the first result table to the report's
 * first table. exportOptions then writes the report as a PDF to a fixed folder, named by the
 * report name plus the current date. Any failure is written to the console, and CreateReport
 * returns an empty string instead of its success text.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using CrystalDecisions.Web;

namespace prjstart.Components
{
	public class ReportingClass
	{
		private ReportDocument crReportDocument = new ReportDocument();
		private CrystalReportViewer CrvMain = new CrystalReportViewer();
		private ParameterFields ParamFields = new ParameterFields();
		private ParameterField ParamField = new ParameterField();
		private ParameterDiscreteValue DValue = new ParameterDiscreteValue();
		private ExportOptions crExportOptions;
		private DiskFileDestinationOptions crDiskFileDestinationOptions;
		private Tables crTables;
		private DataSet ds; 
		private string sqlString = "";
		private string fileName = "";
		private string _saveTo = "";
		private string _date = "";
		private string _exportPath = "";
		private string connString = System.Configuration.ConfigurationSettings.AppSettings["ConnectionString"];


		private SqlConnection conn;
		private SqlDataAdapter da;


		public string CreateReport(string SqlString,string FileName)
		{
			try
			{
				// Kept in a field because exportOptions later builds the PDF name from it.
				this.fileName = FileName.Trim();
				ds = getData(SqlString);

				string url="C:\\inetpub\\wwwroot\\prjstart\\reports\\";
				string path = url+ FileName + ".rpt";
				crReportDocument.Load(path);
				crTables=crReportDocument.Database.Tables;
				// Only the first table of the query result reaches the report.
				crReportDocument.Database.Tables[0].SetDataSource(ds.Tables[0]);
				CrvMain.ReportSource=crReportDocument;
				this.exportOptions();
			}
			catch(Exception ex)
			{
				Console.WriteLine(ex.Message);
				return "";
			}
			return "Report successfully stored in C:\finalreports folder";
		}

		private void exportOptions()
		{
			_saveTo = @"c:\finalreport\";
		
			// Two-digit month, two-digit day and four-digit year run together as eight digits with
			// no separators.
			_date = (System.DateTime.Now.Date).ToString("MM") + (System.DateTime.Now.Date).ToString("dd") + (System.DateTime.Now.Date).ToString("yyyy");
			_exportPath = _saveTo;	
		
			if(!System.IO.Directory.Exists(_exportPath)) System.IO.Directory.CreateDirectory(_exportPath);
			crDiskFileDestinationOptions = new DiskFileDestinationOptions();
			crExportOptions = crReportDocument.ExportOptions;
			fileName = fileName + _date + ".pdf";
			crDiskFileDestinationOptions.DiskFileName =  _exportPath + fileName;
			crExportOptions.DestinationOptions = crDiskFileDestinationOptions;
			crExportOptions.ExportDestinationType = ExportDestinationType.DiskFile;
			crExportOptions.ExportFormatType = ExportFormatType.PortableDocFormat;
			try
			{
				crReportDocument.Export();
			}
			catch(Exception ex)
			{
				Console.WriteLine(ex.Message);
				// Rethrown after logging so CreateReport's catch returns an empty string.
				throw;
			}
		}

		/// <summary>
		/// Opens its own connection and fills a new DataSet, which also replaces the ds field. Any
		/// failure is wrapped in a plain Exception that carries only the original message, and the
		/// connection closes in every case.
		/// </summary>
		private DataSet getData(string SqlString) 
		{
		
			conn = new SqlConnection(connString);
			try
			{
				conn.Open();
				da= new SqlDataAdapter(SqlString,conn);
				ds = new DataSet();
				da.Fill(ds);
				return ds;
			}
			catch (Exception ex)
			{
				throw new Exception("Error getting data: " + ex.Message);
			}
			finally
			{
				if(conn!=null) conn.Close();
			}
		}
		private void getDataset()
		{
			try
			{
				ds=new DataSet();
				ds = getData(sqlString);
			}
			catch (Exception ex)
			{
				string msg= ex.Message;
			}
		}
	}
 }
