// Stands in for the Prime31 Amazon in-app purchasing plug-in's item data (AmazonItem).
public class AmazonItem
{
	public string sku { get; private set; }

	public AmazonItem(string iSku)
	{
		sku = iSku;
	}
}
