/*
 * Typed wrapper for the salesreport.rpt Crystal Reports file, plus a cache-aware factory for it.
 * salesreport names its embedded report resource and exposes its first five sections by index.
 * Cachedsalesreport tells the caching layer that the report may be cached, does not share database
 * logon info and uses the default timeout, and creates a new salesreport on demand.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using CrystalDecisions.Shared;


namespace prjstart.Reports
{
	/// <summary>
	/// Summary description for salesreport.
	/// </summary>
	public class salesreport : CrystalDecisions.CrystalReports.Engine.ReportClass
	{
		public salesreport()
		{
		}

		/// <summary>
		/// The setter ignores writes, so the resource name stays fixed.
		/// </summary>
		public override string ResourceName
		{
			get
			{
				return "salesreport.rpt";
			}
			set
			{
				// do nothing
			}
		}

		/// <summary>
		/// Each section property indexes ReportDefinition.Sections directly, so the report needs at
		/// least five sections for all five getters to succeed.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.CrystalReports.Engine.Section Section1
		{
			get
			{
				return this.ReportDefinition.Sections[0];
			}
		}

		[Browsable(false), DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.CrystalReports.Engine.Section Section2
		{
			get
			{
				return this.ReportDefinition.Sections[1];
			}
		}

		[Browsable(false), DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.CrystalReports.Engine.Section Section3
		{
			get
			{
				return this.ReportDefinition.Sections[2];
			}
		}

		[Browsable(false), DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.CrystalReports.Engine.Section Section4
		{
			get
			{
				return this.ReportDefinition.Sections[3];
			}
		}

		[Browsable(false), DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.CrystalReports.Engine.Section Section5
		{
			get
			{
				return this.ReportDefinition.Sections[4];
			}
		}
	}



	[ToolboxBitmap(typeof(ExportOptions),"report.bmp")]
	public class Cachedsalesreport : Component, CrystalDecisions.ReportSource.ICachedReport
	{
		public Cachedsalesreport()
		{
		}

		virtual public bool IsCacheable
		{
			get
			{       
				return true;
			}
			set
			{}
		}

		virtual public bool ShareDBLogonInfo
		{
			get
			{       
				return false;
			}
			set
			{}
		}

		virtual public TimeSpan CacheTimeOut
		{
			get
			{
				return CrystalDecisions.ReportSource.CachedReportConstants.DEFAULT_TIMEOUT;
			}
			set
			{}
		}

		/// <summary>
		/// Copies this component's Site onto the new report before returning it.
		/// </summary>
		virtual public CrystalDecisions.CrystalReports.Engine.ReportDocument CreateReport()
		{
			salesreport rptobj = new salesreport();
			rptobj.Site = this.Site;
			return rptobj;
		}

		/// <summary>
		/// Returns null for every request, adding no custom part to the cache key.
		/// </summary>
		virtual public String GetCustomizedCacheKey(CrystalDecisions.Shared.RequestContext request)
		{
			String key = null;
			return key;  
		}
	}
}
