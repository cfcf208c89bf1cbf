/*
 * Login button that compares program versions before authenticating. If they differ, it either
 * fetches the server version again or offers the update download. If they match, it picks platform
 * (non-device) login and starts Android authentication.
 */
using UnityEngine;

public class QQLoginButton : MonoBehaviour {
	
	public LoginServer loginServer;
	public QQLoginButton qqloginButton;
	public Dialog dialog;
	public CompareVersion compareVersion;
	
	// Use this for initialization
	void Start () {
		Debug.Log("zuma QQLoginButton start");
		Debug.Log("zuma QQLoginButton end");
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	
	public void OnClicked()
	{
		Debug.Log(CompareVersion.currentResourceVersion + "!!!" + CompareVersion.serverResourceVersion);
		Debug.Log("compareversion: " + CompareVersion.currentResourceVersion + "   " + CompareVersion.serverResourceVersion);

		// A server version that is still null counts as different, so the click only starts
		// fetching it again and the player has to click once more afterwards.
		if (CompareVersion.currentProgramVersion != CompareVersion.serverProgramVersion)	
		{
			//如果版本为空，则重新检查版本
			if (CompareVersion.serverProgramVersion == null)
			{
				StartCoroutine(compareVersion.InitServerVersion(CompareVersion.serverVersionUrl));
			}
			else
			{
				dialog.Open("检测到游戏更新,是否进行下载?", delegate()
				{
					Application.OpenURL("http://downloads.example/starzuma.apk");
	            },delegate()
				{
					// Declining the update keeps this button visible so the player can try again.
					qqloginButton.gameObject.SetActive(true);
				});
			}
		}
		else
		{
			// With useDevice false, AndroidAutoAuth asks for platform login whenever stored
			// credentials cannot be reused.
			Player.Instance.useDevice = false;
			loginServer.AndroidAutoAuth();
	        return; 
		}
	}
	
}
