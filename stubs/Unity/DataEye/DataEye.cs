// Stand-in for the DataEye analytics SDK: its calls only log.
using UnityEngine;

public static class DCAgent
{
	public static void onPause() { Debug.Log("[DataEye] onPause"); }
	public static void onResume() { Debug.Log("[DataEye] onResume"); }
}

public static class DCAccount
{
	public static void login(string accountId) { Debug.Log("[DataEye] login " + accountId); }
	public static void setLevel(int level) { Debug.Log("[DataEye] setLevel " + level); }
}
