/*
 * Receives the platform login result as a JSON string, copies openid, both tokens, pf and pfkey
 * onto the player, and saves them in PlayerPrefs. It then clears the logout flag and resumes
 * authentication through LoginServer. A cancel or failure message restores the login button and
 * hides the login progress widgets.
 */
using System;
using MiniJSON;
using UnityEngine;
using System.Collections.Generic;

public class TencentAndroidReceiver : MonoBehaviour {
	public LoginServer loginServer;
	public Dialog dialog;
	private string returnStr = string.Empty;
	
	// Use this for initialization
	void Start () {
		Debug.Log("CameraScript start");
		Debug.Log("CameraScript end");
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	//登录成功后返回结果
	void LoginMessage(string message)
	{
        try
        {
            returnStr = message;
            Debug.Log("starzuma: login message received");
			Dictionary<string, object> dict = Json.Deserialize(message) as Dictionary<string, object>;
			foreach( KeyValuePair<string, object> kvp in dict )
			{
				returnStr += kvp.Key + ": " + kvp.Value.ToString() + "\n";
			}
			Player player = Player.Instance;
			
			// The casts expect all five keys to be present with string values. A missing key or a
			// non-object message throws into the catch, which shows a retry dialog and leaves
			// logoutEnter and the login flow untouched; fields already assigned stay set.
			player.PlatformId = (string)dict["openid"];
			player.AccessToken = (string)dict["access_token"];
			player.PayToken = (string)dict["pay_token"];
			player.Pf = (string)dict["pf"];
			player.PfKey = (string)dict["pfkey"];
			player.IsCache = false;		
			
			//保存全局变量
			PlayerPrefs.SetString("openid", Player.Instance.PlatformId);					
			PlayerPrefs.SetString("access_token", Player.Instance.AccessToken);
			PlayerPrefs.SetString("pay_token", Player.Instance.PayToken);					
			PlayerPrefs.SetString("pf", Player.Instance.Pf);
			PlayerPrefs.SetString("pfkey", Player.Instance.PfKey);
			
			// Cleared before AndroidAutoAuth so that the new credentials are accepted instead of
			// another login being requested.
			LevelMgr.Instance.logoutEnter = false;
			loginServer.AndroidAutoAuth();
        }
        catch (Exception)
        {
            dialog.Open("QQ 拉取信息失败，请重试", null);

        }
        

	}
	//取消或失败时返回
	void CancelMessage(string message)
	{
		//恢复按钮
		loginServer.QQButton.gameObject.SetActive(true);
		// Only the login button is shown again; the tip, the enter button and the scale label are
		// hidden so the screen returns to its pre-login state.
		loginServer.tipLabel.gameObject.SetActive(false);
		loginServer.enterButton.gameObject.SetActive(false);
		loginServer.scaleLabel.gameObject.SetActive(false);
	}
}
