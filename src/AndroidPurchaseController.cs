/*
 * Starts an in-app purchase on Android in one of two ways, chosen by
 * ResourcesMgr.Instance.PublishPlatform. With the value 2, it sends the price in hundredths, the
 * name and the pay code straight to the current activity's iapPay method. Otherwise a coroutine
 * reads an image from the app's assets, asks the pay server for URL parameters, and passes those,
 * the player's tokens and the image bytes to a second activity method. BuyResult turns a numeric
 * result string into a success or failure broadcast.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;
using System;

/// <summary>
/// 安卓平台内购实现
/// </summary>
public class AndroidPurchaseController : Singleton<AndroidPurchaseController> {
	/// <summary>
	/// Each PurchaseUseCash call sets these and the coroutine reads them later, so a second
	/// purchase started before the coroutine reads them replaces the first one's goods and wait
	/// box.
	/// </summary>
	private static Goods goods;
	private static Load load;
		
	
	/// <summary>
	/// Hides the base Instance and casts the shared mInstance, so callers get this type without a
	/// cast.
	/// </summary>
	public static new AndroidPurchaseController Instance
    {
        set
        {
            Singleton<AndroidPurchaseController>.mInstance = value;
        }
        get
        {
            return (AndroidPurchaseController)Singleton<AndroidPurchaseController>.mInstance;
        }
    }


	public void PurchaseUseCash(Goods _goods, Load _load){
		goods = _goods;
		load = _load;
		Debug.Log("zuma PurchaseUseCash publishPlatform: " + ResourcesMgr.Instance.PublishPlatform);
		
		if(ResourcesMgr.Instance.PublishPlatform == 2)
		{
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					float price = goods.Price * 100; // 价格乘以100，以分为单位，和支付接口一致
					// The cast truncates the float, so a Price of 6.5 gives 650.
					jo.Call("iapPay", (int)price, goods.Name, goods.PayCode);
				}
			}

		}else{
			StartCoroutine(LoadImg());
		}
	}

	private IEnumerator LoadImg(){
		// Builds a jar URL into the APK's assets folder so WWW can read the image packed in the
		// build; its bytes become the last argument of the activity call below.
		String filePath = "jar:file://" + Application.dataPath + "!/assets/pay_diamond.png";
                WWW www = new WWW(filePath);
                yield return www;
                
                Player player = Player.Instance;
		
		// -------测试帐号------
		if(player.testMode){
			player.PlatformId = "TEST_PLATFORM_ID";
			player.AccessToken = "TEST_ACCESS_TOKEN";
			player.PayToken = "TEST_PAY_TOKEN";
			player.PfKey     = "TEST_PF_KEY";
			player.Pf        = "TEST_PF";
		}
		
		string url = "http://" + player.payserverIp  + ":" + player.payserverPort
        	+ "/project-queryserver/query?openid=" + player.PlatformId
        	+ "&openkey=" + player.AccessToken  
        	+ "&pf=" + player.Pf 
        	+ "&pfkey=" + player.PfKey
        	+ "&pay_token=" + player.PayToken
        	+ "&goods_id=" + goods.Id
        	+ "&id=" + player.Id
        	;
        	
        Debug.Log("buy goods id: " + goods.Id);
        
    	load.Open(1);//尝试访问服务器
        WWW wwww = new WWW(url);
        yield return wwww;
        load.Close();
        string json = System.Text.Encoding.UTF8.GetString(wwww.bytes);
        
        Debug.Log("response: " + json);
        
        	
       	Dictionary<string, object> dict = Json.Deserialize(json) as Dictionary<string, object>;
        try
        {
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
	        {
				using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					String testTokenUrl = (String)dict["url_params"];
					
					jo.Call("openTencentPay", jo, player.PlatformId,player.AccessToken , player.PayToken
						,player.Pf,player.PfKey ,testTokenUrl
						, "1", "openid", "kp_actoken", www.bytes);
				}
			}
        	}
            catch (Exception e)
            {
               Debug.Log("zuma pay has exception: " + e.Source + " "+ e.Message + " " + e.StackTrace);
            } 
	}
	
	private void BuyResult(string retCode){
		try{
              int code = int.Parse(retCode);
              if(code == 0){
              	Messenger.Broadcast(EWhineventNames.PurchaseSuccess.ToString());
              }else{
              	Messenger.Broadcast(EWhineventNames.PurchaseFailed.ToString());
              }
        }
        catch(Exception)
        {
        } 
		
	}
}
