/// <summary>
/// Subclasses PurchaseReceipt without adding or overriding members, giving a distinct receipt type.
/// </summary>
public class KeysReceipt : PurchaseReceipt
{	
}
