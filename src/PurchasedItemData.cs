/// <summary>
/// A purchased item: its sku and the token that consumes it (empty when there is none)
/// </summary>
public class PurchasedItemData
{
	public string sku;
	public string purchaseToken;

	// Constructor
	public PurchasedItemData(string s, string pt)
	{
		sku = s;
		purchaseToken = pt;
	}
}
