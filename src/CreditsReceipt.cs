/// <summary>
/// Empty subclass; all behavior is inherited from PurchaseReceipt.
/// </summary>
public class CreditsReceipt : PurchaseReceipt
{
}
