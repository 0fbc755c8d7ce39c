// Stand-in for the Crystal Reports runtime (a report renderer that cannot be had here). It holds
// only the types and members that src/Components/ReportingClass.cs and src/Reports/sales.cs use.
// The .rpt layout is not read: Export() writes a plain one-page PDF listing the column names and
// the rows of the table handed to SetDataSource, to the DiskFileName of the export options.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Text;
using CrystalDecisions.Shared;

namespace CrystalDecisions.Shared
{
	public enum ExportDestinationType { NoDestination, DiskFile }
	public enum ExportFormatType { NoFormat, PortableDocFormat }

	public class DiskFileDestinationOptions { public string DiskFileName; }

	public class ExportOptions
	{
		public object DestinationOptions;
		public ExportDestinationType ExportDestinationType;
		public ExportFormatType ExportFormatType;
	}

	public class ParameterDiscreteValue { public object Value; }
	public class ParameterField { public string Name; }
	public class ParameterFields : List<ParameterField> { }
	public class RequestContext { }
}

namespace CrystalDecisions.ReportSource
{
	public interface ICachedReport
	{
		bool IsCacheable { get; set; }
		bool ShareDBLogonInfo { get; set; }
		TimeSpan CacheTimeOut { get; set; }
		CrystalDecisions.CrystalReports.Engine.ReportDocument CreateReport();
		string GetCustomizedCacheKey(RequestContext request);
	}

	public class CachedReportConstants
	{
		public static readonly TimeSpan DEFAULT_TIMEOUT = TimeSpan.FromHours(6);
	}
}

namespace CrystalDecisions.Web
{
	public class CrystalReportViewer { public object ReportSource; }
}

namespace CrystalDecisions.CrystalReports.Engine
{
	public class Table
	{
		public DataTable Data;
		public void SetDataSource(DataTable table) { Data = table; }
	}

	public class Tables : List<Table> { }

	public class Database
	{
		/// <summary>
		/// The database always holds exactly one table here, whatever the report defines, while
		/// Crystal Reports builds this list from the tables of the loaded report.
		/// </summary>
		private Tables tables = new Tables { new Table() };
		public Tables Tables { get { return tables; } }
	}

	public class Section { }
	public class Sections : List<Section> { }
	public class ReportDefinition
	{
		/// <summary>
		/// Sections stays empty in this stub, whereas Crystal Reports fills it from the report's
		/// layout.
		/// </summary>
		private Sections sections = new Sections();
		public Sections Sections { get { return sections; } }
	}

	public class ReportDocument : Component
	{
		private Database database = new Database();
		private ExportOptions exportOptions = new ExportOptions();
		private ReportDefinition reportDefinition = new ReportDefinition();
		public string FileName;

		public Database Database { get { return database; } }
		public ExportOptions ExportOptions { get { return exportOptions; } }
		public ReportDefinition ReportDefinition { get { return reportDefinition; } }

		public void Load(string filename) { FileName = filename; }

		public void Export()
		{
			var target = exportOptions.DestinationOptions as DiskFileDestinationOptions;
			// Any other destination or format throws here, while Crystal Reports also exports to
			// other formats, such as Word and Excel, and to other destinations.
			if (target == null || exportOptions.ExportDestinationType != ExportDestinationType.DiskFile
				|| exportOptions.ExportFormatType != ExportFormatType.PortableDocFormat)
				throw new InvalidOperationException("Only PDF export to a disk file is supported.");
			var lines = new List<string> { Path.GetFileNameWithoutExtension(FileName ?? "report") };
			DataTable data = database.Tables[0].Data;
			if (data != null)
			{
				var names = new List<string>();
				foreach (DataColumn c in data.Columns) names.Add(c.ColumnName);
				lines.Add(string.Join("  |  ", names));
				foreach (DataRow r in data.Rows)
				{
					var cells = new List<string>();
					foreach (object v in r.ItemArray) cells.Add(Convert.ToString(v));
					lines.Add(string.Join("  |  ", cells));
				}
			}
			File.WriteAllBytes(target.DiskFileName, Pdf(lines));
		}

		private static byte[] Pdf(List<string> lines)
		{
			var text = new StringBuilder("BT /F1 10 Tf 40 800 Td 14 TL\n");
			foreach (string line in lines)
				text.Append('(').Append(line.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)")).Append(") Tj T*\n");
			text.Append("ET");
			var enc = Encoding.GetEncoding(1252);
			string[] objects = {
				"<< /Type /Catalog /Pages 2 0 R >>",
				"<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
				"<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 4 0 R >> >> /Contents 5 0 R >>",
				"<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>",
				"<< /Length " + enc.GetByteCount(text.ToString()) + " >>\nstream\n" + text + "\nendstream" };
			var pdf = new StringBuilder("%PDF-1.4\n");
			var offsets = new List<int>();
			for (int i = 0; i < objects.Length; i++)
			{
				offsets.Add(enc.GetByteCount(pdf.ToString()));
				pdf.Append(i + 1).Append(" 0 obj\n").Append(objects[i]).Append("\nendobj\n");
			}
			int xref = enc.GetByteCount(pdf.ToString());
			pdf.Append("xref\n0 ").Append(objects.Length + 1).Append("\n0000000000 65535 f \n");
			foreach (int o in offsets) pdf.Append(o.ToString("D10")).Append(" 00000 n \n");
			pdf.Append("trailer\n<< /Size ").Append(objects.Length + 1).Append(" /Root 1 0 R >>\nstartxref\n").Append(xref).Append("\n%%EOF\n");
			return enc.GetBytes(pdf.ToString());
		}
	}

	public class ReportClass : ReportDocument
	{
		public virtual string ResourceName { get; set; }
	}
}
