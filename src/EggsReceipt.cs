/// <summary>
/// Adds nothing; enabling it runs PurchaseReceipt's log-and-hide behavior.
/// </summary>
public class EggsReceipt : PurchaseReceipt
{	
}
