/// <summary>
/// An item the store offers: its sku and its price, as the currency unit and the amount
/// </summary>
public class ItemData
{
	public string sku;
	public string currencyUnit;
	public string itemPrice;

	// Constructor
	public ItemData(string s, string cu, string ip)
	{
		sku = s;
		currencyUnit = cu;
		itemPrice = ip;
	}
}
