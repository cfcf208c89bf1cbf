/*
 * Represents one shop entry, which receives its Goods through SetGoods and draws it at Start. It
 * shows the image, amount, bonus percent, payment icon and price. Buy sends cash goods to the
 * Android purchase controller. Other goods are bought through a NetThreadProcessor whose success
 * callback refreshes the gold, diamond and life displays and opens a feedback dialog. Its dialog
 * callback opens the buy module for the paying currency.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ItemInfo : MonoBehaviour {

	public UILabel amountLabel;//数量标签
	public UILabel freeAmountLabel;//奖送数量标签
	public UISprite diamondSprite;//钻石图片
	public UISprite moneySprite;//现金图片
	public UILabel priceLabel;//价格标签
	private Goods goods;
	public GoldInfosScript goldInfos;
	public DiamondInfosScript diamondInfos;
	public LiveInfosScript liveInfos;
	public LiveInfos liveInfo;
	public BuyModuleScript buyModuleScript;
	public Dialog dialog;
	public ResponseException responseException;
	public Load load;
	private bool isSucc;
	private bool closeLoad;
	public UITexture texture;
	public FeedbackDialog feedbackDialog;

	private NetThreadProcessor processor = new NetThreadProcessor();

	void Start () {
		if(goods != null){
			// The image is loaded from the app's persistent data folder as the Img name plus
			// ".png".
			LoadImgs.LoadPersistentDataPathImg(goods.Img,Application.persistentDataPath+"/"+goods.Img+".png",texture);
			amountLabel.text = ("X "+goods.Amount);
			// FreeGive is shown as a percentage, so 20 becomes "20%".
			freeAmountLabel.text = (goods.FreeGive+"%");
			// Only Diamond and Cash switch the icons; any other payment type leaves both sprites
			// as they are.
			switch(goods.PaymentType){
				case PaymentType.Diamond:
				diamondSprite.gameObject.SetActive(true);
				moneySprite.gameObject.SetActive(false);
				break;
				case PaymentType.Cash:
				diamondSprite.gameObject.SetActive(false);
				moneySprite.gameObject.SetActive(true);
				break;
			}
			priceLabel.text = (goods.Price + string.Empty);
		}
		SoundMgr.Instance.LoadSound("buyButton");
	}
	
	void OnDestroy(){
		
	}
	
	void OnPurchaseSuccess(){
		
	}
	
	void OnPurchaseFailed(){
		
	}
	
	void Update () {
		processor.Process();
	}
	public void SetGoods(Goods goods){
		this.goods = goods;
	}
	public void Buy(){
		// Cash purchases return early and skip the click sound and the processor setup.
		if(goods.PaymentType == PaymentType.Cash){
			AndroidPurchaseController.Instance.PurchaseUseCash(goods,load);
			return;
		}
		processor.dialog = dialog;
		processor.load = load;
		SoundMgr.Instance.PlaySound("buyButton",false);
		// The dialog callback opens the buy module on the diamond tab for diamond-priced goods and
		// on the gold tab otherwise.
		processor.dialogProcess = ()=>{
			ItemType buyType = ItemType.Gold;
			if(goods.PaymentType == PaymentType.Diamond){
				buyType = ItemType.Diamond;
			}
			buyModuleScript.OpenModule(Module.BuyModule,buyType);
		};
		processor.succProcess = ()=>{
			goldInfos.Refresh();
			diamondInfos.Refresh();
			liveInfos.Refresh();
			liveInfo.Refresh();
			feedbackDialog.Open(goods.ItemId,goods.Amount);
		};
		// The purchase call is the work handed to the processor, which then opens the load
		// indicator and starts.
		processor.threadProcess = ()=>{
			Player player = Player.Instance;
			player.GetPlayerDao().BuyGoods(player,goods);
		};
		processor.OpenLoadAndStartThread();
	}



	/// <summary>
	/// Reads an image bundled in the application package, then queries a pay server with the
	/// player's platform tokens and goods id. It hands the response's "url_params" value and the
	/// image bytes to a method on the current Android activity. Exceptions from the lookup or the
	/// Java call are only logged.
	/// </summary>
	IEnumerator LoadImg() {

		string filePath = "jar:file://" + Application.dataPath + "!/assets/pay_diamond.png";
		WWW www = new WWW ( filePath);
		yield return www;
		Player player = Player.Instance;

		string url = "http://" + player.payserverIp + ":" + player.payserverPort + "/project-queryserver/query?openid=" + player.PlatformId + "&openkey=" + player.AccessToken + "&pf=" + player.Pf + "&pfkey=" + player.PfKey + "&pay_token=" + player.PayToken + "&goods_id=" + goods.Id + "&id=" + player.Id;
		Debug.Log("buy goods id: "+goods.Id);
		load.Open(1);
		var www2 = new WWW (url);
		yield return www2;
		load.Close();
		string utf8_String = System.Text.Encoding.UTF8.GetString(www2.bytes);
		Debug.Log("response: "+utf8_String);
		// If the response is not a JSON object, dict is null and the lookup inside the try throws
		// into the catch.
		Dictionary<string,object> dict = MiniJSON.Json.Deserialize(utf8_String) as Dictionary<string,object>;
		try{
			string env = "release";
			if(ResourcesMgr.Instance.TestMode){

				env = "test";
			}

			using ( AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer") ) {
				using ( AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity") ) {
					string testTokenUrl = (string)dict["url_params"];
					jo.Call("openTencentPay",jo,player.PlatformId, player.AccessToken, player.PayToken,player.Pf, player.PfKey, testTokenUrl, "1", "openid", "kp_actoken", www.bytes);
				}
			}
			
			
		}catch(System.Exception e){
			Debug.Log("zuma pay has exception: "+e.Source + " " + e.Message + " " + e.StackTrace);
		}
	}
}
