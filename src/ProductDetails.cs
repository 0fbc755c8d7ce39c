/*
 * Holder for one product's model number, name, image, unit cost and description.
 */
namespace prjstart
{
	public class ProductDetails
	{
		
		public string ModelNumber;
		public string ModelName;
		public string ProductImage;
		public decimal UnitCost;
		public string Description;
	}
}
