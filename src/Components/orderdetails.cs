/*
 * Holds one order's header values and its line-item DataSet as filled by
 * FinalOrders.GetOrderDetails.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace prjstart.Components
{
	public class orderdetails
	{
		public DateTime OrderDate;
		public DateTime ShipDate;
		public decimal OrderTotal;
		public DataSet OrderItems; 
	}
}
