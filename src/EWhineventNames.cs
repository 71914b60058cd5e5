/// <summary>
/// The messages AndroidPurchaseController broadcasts with the store's answer.
/// </summary>
public enum EWhineventNames
{
    PurchaseSuccess,
    PurchaseFailed
}
