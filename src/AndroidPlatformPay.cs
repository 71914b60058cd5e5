using UnityEngine;

public class AndroidPlatformPay : BasePlatformPay {

	public void Start () {
		base.Start ();
	}

	public override void Pay (Goods goods)
	{
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using(AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				// 在 goods 中配置价格是换算过的，需要 x100 将配置的价格加倍，方便做支付的 sdk 做 java 层调用时使用
				// 也就是说这个价格为支付时，实际的金额
				float price = goods.Price * 100;
				// Casting truncates any fraction, so a configured price of 6 reaches iapPay as
				// 600.
				jo.Call("iapPay", (int)price, goods.Name, goods.PayCode);
			}
		}
	}
}
