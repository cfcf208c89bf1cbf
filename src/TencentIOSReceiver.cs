using System;
using UnityEngine;

public class TencentIOSReceiver :  MonoBehaviour
{
	public LoginServer loginServer;
	
	void Start ()
	{
	}
	
	void DidLogin(string pa)
	{
		string[] strs = pa.Split(',');
		Player player = Player.Instance;			
		player.PlatformId = strs[1];
		player.AccessToken = strs[0];
		player.IsCache = false;		
		
		//保存全局变量
		PlayerPrefs.SetString("openid", Player.Instance.PlatformId);					
		PlayerPrefs.SetString("access_token", Player.Instance.AccessToken);
		
		LevelMgr.Instance.logoutEnter = false;
		
		Debug.Log("DidLoginAuth");
		loginServer.IOSAutoAuth();
	
	}
	void LoginCancel(string pa)
	{
		Debug.Log("LoginCancel");
	}
	void LoginFail(string pa)
	{
		
	}
	void NotNetWork(string pa)
	{
		
	}
	void UserInfoResponse(string message)
	{
		string[] parts = message.Split(':');
		for (int i = 0; i < parts.Length; i++)
		{
			Debug.Log(parts[i]);
		}
		
	}
	void UserInfoResponseFail(string pa)
	{
		
	}
}
