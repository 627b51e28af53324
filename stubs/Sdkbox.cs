// Stand-in for the Sdkbox store SDK's product record, handed to a purchase listener.
namespace Sdkbox
{
	public class Product
	{
		public string name;
	}
}
