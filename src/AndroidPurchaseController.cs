/*
 * Starts a paid purchase on Android. PurchaseUseCash stores the goods and the loading widget in
 * static fields, then takes one of two paths. On ANDROIDYYB it calls the activity's iapPay
 * directly. Otherwise it runs the LoadImg coroutine, which reads a bundled image, asks the pay
 * server for URL parameters and passes everything to the activity's openTencentPay. BuyResult
 * turns a numeric return code into a PurchaseSuccess or PurchaseFailed broadcast.
 */
using System;
using System.Collections;
using Vallatix.Utility;
using UnityEngine;
using MiniJSON;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Android purchase controller.
/// </summary>
public class AndroidPurchaseController : Singleton<AndroidPurchaseController>
{
	/// <summary>
	/// Static so that LoadImg, which resumes later as a coroutine, reads the goods from the most
	/// recent PurchaseUseCash call.
	/// </summary>
	private static Goods goods;

	private static Load load;

	public static AndroidPurchaseController Instance   
	{
		get {
			return Singleton<AndroidPurchaseController>.mInstance;
		}
		set {
			Singleton<AndroidPurchaseController>.mInstance = value;
		}
	}

	public void PurchaseUseCash(Goods _goods, Load _load) {
		goods = _goods;
		load = _load;
		Debug.Log("zuma PurchaseUseCash publishPlatform: " + ResourcesMgr.Instance.PublishPlatform);
		if (ResourcesMgr.Instance.PublishPlatform == Vallatix.Definition.PublishPlatform.ANDROIDYYB) {
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
				using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) {
					// Price is scaled by 100 and the int cast truncates it, so a Price of 6 is
					// sent as 600.
					float f = goods.Price * 100;
					jo.Call("iapPay", (int) f, goods.Name, goods.PayCode);
				}
			}
		} else {
			this.StartCoroutine (LoadImg());
		}
	}
	
	private IEnumerator LoadImg() {
		// Points into the APK's assets through a jar:file URL; the loaded bytes become the last
		// argument of openTencentPay.
		string filePath = "jar:file://" + Application.dataPath + "!/assets/pay_diamond.png";
		WWW www = new WWW (filePath);
		yield return www;
		Player player = Player.Instance;

		//测试腾讯接口做的特殊处理
		if (player.testMode) {
			player.PlatformId = "TEST_PLATFORM_ID";
			player.AccessToken = "TEST_ACCESS_TOKEN";
			player.PayToken = "TEST_PAY_TOKEN";
			player.PfKey = "TEST_PF_KEY";
			player.Pf = "desktop_m_qq-10000144-android-2002-";
		}
		
		// The query carries the player's platform credentials, goods id and player id. The JSON
		// reply must hold a url_params string, which is read inside the try below.
		string url = "http://" + player.payserverIp + ":" + player.payserverPort
				+ "/project-queryserver/query?openid=" + player.PlatformId + "&openkey=" + player.AccessToken + "&pf=" + player.Pf + "&pfkey=" + player.PfKey + "&pay_token=" + player.PayToken + "&goods_id=" + goods.Id+ "&id=" + player.Id;
		Debug.Log("buy goods id: " + goods.Id);
		// The loading widget is shown only while waiting for the pay server and is closed whatever
		// the reply is.
		load.Open (1);
		WWW www2 = new WWW (url);
		yield return www2;
		load.Close();
		string str = Encoding.UTF8.GetString(www2.bytes);
		Debug.Log("response: " + str);
		// If the reply is not a JSON object, dict is null and the lookup below throws inside the
		// try, where it is only logged.
		Dictionary<string, object> dict = Json.Deserialize (str) as Dictionary<string, object>;
		try {
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
				using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) {
					string testTokenUrl = (String)dict["url_params"];
					jo.Call("openTencentPay", jo, player.PlatformId, player.AccessToken, player.PayToken, player.Pf, player.PfKey, testTokenUrl, "1", "openid", "kp_actoken", www.bytes);
				}
			}
		} catch( Exception e) {
			Debug.Log("zuma pay has exception: " + e.Source + " " + e.Message + " " + e.StackTrace);
		}
	}
	
	private void BuyResult(string retCode) {
		try {
			// Zero broadcasts success and any other number broadcasts failure; a non-numeric code
			// throws in Parse and is swallowed, so nothing is broadcast.
			int ret = Int32.Parse(retCode);
			if (ret == 0) {
				Messenger.Broadcast("PurchaseSuccess");
			} else {
				Messenger.Broadcast("PurchaseFailed");
			}
		} catch (Exception) {

		}
	}
}
