// Stands in for the Prime31 Google Play billing plug-in's purchase record (GooglePurchase).
public class GooglePurchase
{
	public string orderId { get; private set; }
	public string productId { get; private set; }

	public GooglePurchase(string iOrderId, string iProductId)
	{
		orderId = iOrderId;
		productId = iProductId;
	}

	public override string ToString()
	{
		return "<GooglePurchase> orderId: " + orderId + ", productId: " + productId;
	}
}
