/*
 * Static wrappers around natively linked functions; DllImport of "__Internal" binds to code linked
 * into the iOS player itself. Each public method forwards its call only when running as the iPhone
 * player, and on any other platform it does nothing. WXShare and ConvertGifToPng pass the file
 * path through unchanged. Callers need no platform checks of their own, but any order of calls,
 * such as init before OAuth, is left to them and to the native side.
 */
using UnityEngine;
using System.Runtime.InteropServices;
public class IOSUtil {

		[DllImport("__Internal")]  
		private static extern void Obj_TencentInit();
		
		[DllImport("__Internal")]  
		private static extern void Obj_TencentOAuth();
		
	   	[DllImport("__Internal")]  
		private static extern void Obj_GetUserInfo();
	   
	   	[DllImport("__Internal")]  
	   	private static extern void Obj_Logout();
	   
		[DllImport("__Internal")]  
		private static extern void Obj_WXShare(string filePath);
		
		[DllImport("__Internal")]  
		private static extern void Obj_GifToPng(string filePath);

	public static void TencentInit () {
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			Obj_TencentInit();
		}
	}

	public static void TencentOAuth () {
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			Obj_TencentOAuth();
		}
	}
	
	public static void GetUserInfo () {
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			Obj_GetUserInfo();
		}
	}
	
	public static void Logout () {
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			Obj_Logout();
		}
	}
	
	public static void WXShare (string filePath) {
		// Logs the path length on every platform, before the platform check.
		Debug.Log(filePath.ToCharArray().Length + "<<");
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			Obj_WXShare(filePath);
		}
	}
	
	public static void ConvertGifToPng (string filePath) {
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			Obj_GifToPng(filePath);
		}
	}
}
