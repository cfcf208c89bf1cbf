/*
 * Receives iOS login callbacks. DidLogin expects the token and the openid separated by a comma,
 * stores both on the player and in PlayerPrefs, and resumes authentication through LoginServer.
 * The other callbacks only log or do nothing.
 */
using System;
using UnityEngine;

public class TencentIOSReceiver :  MonoBehaviour
{
	public LoginServer loginServer;
	
	void Start ()
	{
	}
	
	void DidLogin(string message)
	{
		// parts[0] is the token and parts[1] the openid; a message without a comma throws
		// IndexOutOfRangeException.
		string[] parts = message.Split(',');
		Player player = Player.Instance;			
		player.PlatformId = parts[1];
		player.AccessToken = parts[0];
		player.IsCache = false;		
		
		//保存全局变量
		PlayerPrefs.SetString("openid", Player.Instance.PlatformId);					
		PlayerPrefs.SetString("access_token", Player.Instance.AccessToken);
		
		// Cleared before IOSAutoAuth so that the new credentials are used instead of another login
		// request.
		LevelMgr.Instance.logoutEnter = false;
		
		Debug.Log("DidLoginAuth");
		loginServer.IOSAutoAuth();
	
	}
	void LoginCancel(string message)
	{
		Debug.Log("LoginCancel");
	}
	void LoginFail(string message)
	{
		
	}
	void NotNetWork(string message)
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
	void UserInfoResponseFail(string message)
	{
		
	}
}
