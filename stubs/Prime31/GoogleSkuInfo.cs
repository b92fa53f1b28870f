// Stands in for the Prime31 Google Play billing plug-in's product details (GoogleSkuInfo).
public class GoogleSkuInfo
{
	public string productId { get; private set; }

	public GoogleSkuInfo(string iProductId)
	{
		productId = iProductId;
	}
}
