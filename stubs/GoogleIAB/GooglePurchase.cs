// Stand-in for the Google Play billing plug-in's GooglePurchase and GoogleSkuInfo.
public class GooglePurchase
{
	public string productId;

	internal GooglePurchase(string productId)
	{
		this.productId = productId;
	}
}

public class GoogleSkuInfo
{
}
