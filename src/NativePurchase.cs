/*
 * A purchase as a store bridge reports it: the sku and the store's receipt data when paid, or an
 * error code and the store's own error text when not. The error codes are those of the billing
 * responses: 3 store unavailable, 4 item unavailable, 6 error, 7 item already owned.
 */
public class NativePurchase
{
	public string Sku;
	public string Token;
	public string Signature;
	public string OriginalJson;
	public string KindleUserId;
	public int ErrorCode;
	public string RawError;

	public NativePurchase(string sku)
	{
		Sku = sku;
	}

	public NativePurchase(int errorCode, string rawError)
	{
		ErrorCode = errorCode;
		RawError = rawError;
	}

	public static int setNavitePurchaseErrorCode(string error)
	{
		switch(error)
		{
			case "NOT_SUPPORTED":
				return 3;
			case "INVALID_SKU":
				return 4;
			case "ALREADY_PURCHASED":
				return 7;
			default:
				return 6;
		}
	}
}
