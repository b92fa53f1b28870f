// Stands in for the Prime31 Amazon in-app purchasing plug-in's purchase receipt (AmazonReceipt).
public class AmazonReceipt
{
	public string token { get; private set; }
	public string sku { get; private set; }
	public string type { get; private set; }

	public AmazonReceipt(string iToken, string iSku, string iType)
	{
		token = iToken;
		sku = iSku;
		type = iType;
	}

	public override string ToString()
	{
		return "<AmazonReceipt> type: " + type + ", sku: " + sku + ", token: " + token;
	}
}
