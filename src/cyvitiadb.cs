/*
 * Returns a per-visitor id: the signed-in user's name, else a cookie's value when it parses as a
 * GUID, else a new GUID that is also written to that cookie for later requests.
 */
using System;
using System.Data.SqlClient;
using System.Web;
namespace prjstart
{
     public class cyvitiadb
	{
		      public string getuserid()
			{
				HttpContext context=HttpContext.Current;
				if(context.User.Identity.Name !="")
				{
					return context.User.Identity.Name;
				}
				else
				{
					Guid tempCartId;
					if(context.Request.Cookies["vijaycookie"] !=null && Guid.TryParse(context.Request.Cookies["vijaycookie"].Value, out tempCartId))
					{
						return context.Request.Cookies["vijaycookie"].Value;
					}
				
					else
					{
						tempCartId=Guid.NewGuid();
						context.Response.Cookies["vijaycookie"].Value=tempCartId.ToString();
						return tempCartId.ToString();
					}
				}
			}
	}
}
