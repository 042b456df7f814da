// Stands in for Xamarin.InAppBilling: no store here, so billing answers unpaid and no purchase ever exists.
namespace Xamarin.InAppBilling
{
	public class Purchase
	{
		public string ProductId { get; set; }
	}
}
