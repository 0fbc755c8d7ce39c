/*
 * Holder for a customer's name, email and password as read back by Employeedb.getemployeedetail.
 */
namespace prjstart
{
	public class Employee
	{
		public string FullName;
		public string Email;
		public string Password;
	}
}
