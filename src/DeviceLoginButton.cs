/*
 * Handles a click on the device login button: it stores the device's unique identifier as the
 * player's platform id and flags device use, then calls AndroidAutoAuth only if the dialog's OK is
 * chosen.
 */
using UnityEngine;

public class DeviceLoginButton : MonoBehaviour {

	public LoginServer loginServer;
	public Dialog dialog;
	private static Dialog.CancelProcess eb;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnClick(){
		Debug.Log(SystemInfo.deviceUniqueIdentifier);
		Player player = Player.Instance;
		string device= SystemInfo.deviceUniqueIdentifier;
		player.PlatformId = device;
		player.useDevice = true;
		dialog.Open("使用游客登录，您的游戏数据不会同步到其他机器。使用QQ帐号登陆后，您的游戏数据可以同步到其他机器，建议您使用QQ号登录游戏。",new Dialog.OKProcess(delegate () {
			loginServer.AndroidAutoAuth();
		}),new Dialog.CancelProcess(delegate() {}));
	}
}
