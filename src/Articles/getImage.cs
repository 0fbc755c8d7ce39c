using System;
using System.IO;
using System.Data;
using System.Drawing;
using System.Web;	
using System.Web.UI;
using System.Data.SqlClient ;
namespace Articles {
	/// <summary>
	/// Summary description for getImage.
	/// </summary>
	public class getImage : System.Web.UI.Page {
		#region (Private) Page Event Handler
		/// <summary>
		/// Streams one stored image chosen by the "ID" query value. The body is raw image bytes,
		/// and the content type comes from the ImageType column.
		/// </summary>
		private void Page_Load(object Sender, System.EventArgs E) {

			SqlDataReader dr=null;

			string strKey;

			// Throws when "ID" is absent, because ToString is called on a null value.
			strKey = Request.QueryString["ID"].ToString();

			System.Data.SqlClient.SqlConnection oConn = new System.Data.SqlClient.SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["ConnectionString"]);

			oConn.Open();

			System.Data.SqlClient.SqlCommand cmd = new SqlCommand("Select Images,ImageType from Images where imageKey=@imageKey",oConn);
			cmd.Parameters.AddWithValue("@imageKey", strKey);
			// CloseConnection ties the connection to the reader, so closing the reader also closes
			// the connection.
			dr = cmd.ExecuteReader(CommandBehavior.CloseConnection);
			// The result of Read is not checked. If no row matches, the column reads below throw.
			dr.Read();
			Response.Clear();
			Response.ContentType = dr["ImageType"].ToString();
			byte[] ImageData = (byte[])dr["Images"];
			dr.Close();

			if (Request.QueryString["ThumbNail"] != null) {
				MemoryStream mstream = new MemoryStream();
				Image img = Image.FromStream(new MemoryStream(ImageData));
				// The output is always exactly 100 by 100, so aspect ratio is not kept. For
				// example, a 400x200 picture is stretched to a square.
				Image thumb = img.GetThumbnailImage(100, 100, null, System.IntPtr.Zero);				
				// Saving in the source's RawFormat keeps the bytes in the format named by the
				// ContentType set above.
				thumb.Save(mstream,img.RawFormat);
				byte[] ImageBytes = new byte[mstream.Length];	
				// Save leaves the position at the end of the stream. Without this rewind, Read
				// would copy nothing.
				mstream.Position = 0;			
				mstream.Read(ImageBytes, 0, System.Convert.ToInt32(mstream.Length));
				
				Response.BinaryWrite(ImageBytes);
				thumb.Dispose();
				img.Dispose();
			} else {
				Response.BinaryWrite(ImageData);				
			}

		}
		#endregion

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
			this.Load += new System.EventHandler(this.Page_Load);

		}

		#endregion
	}
}
