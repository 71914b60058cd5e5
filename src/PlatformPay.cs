using UnityEngine;

/// <summary>
/// The platform's payment, on the root object "PlatformPay": Pay hands real-money goods to the
/// platform's pay SDK, which answers through UnitySendMessage with PaySucc, PayFail or PayCancel
/// for the goods' pay code.
/// </summary>
public abstract class PlatformPay : MonoBehaviour
{
    public abstract void Pay(Goods goods);

    public abstract void PaySucc(string payCode);

    public abstract void PayFail(string payCode);

    public abstract void PayCancel(string payCode);
}
