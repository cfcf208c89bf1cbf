// Stand-in for Unity's Android bridge and the phone side behind it: the QQ sign-in answers with fresh tokens, billing always answers unpaid, the rest only logs.
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		readonly string className;

		public AndroidJavaObject(string className, params object[] args)
		{
			this.className = className;
		}

		public void Call(string methodName, params object[] args)
		{
			Debug.Log("[android] " + className + "." + methodName + "(" + Describe(args) + ")");
			switch (methodName)
			{
				case "login":
					// GAME_QQ_SIGNIN=cancel: the player cancels the QQ sign-in.
					if (Environment.GetEnvironmentVariable("GAME_QQ_SIGNIN") == "cancel")
					{
						Engine.SendToType("TencentAndroidReceiver", "CancelMessage", "cancel");
						break;
					}
					string id = SystemInfo.deviceUniqueIdentifier;
					Dictionary<string, string> answer = new Dictionary<string, string>
					{
						{ "openid", "qq-" + id },
						{ "access_token", Guid.NewGuid().ToString("N") },
						{ "pay_token", Guid.NewGuid().ToString("N") },
						{ "pf", "android" },
						{ "pfkey", Guid.NewGuid().ToString("N") },
					};
					Engine.SendToType("TencentAndroidReceiver", "LoginMessage", JsonSerializer.Serialize(answer));
					break;
				case "iapPay":
					// args: price in cents, goods name, pay code. Billing is not reachable: never paid.
					Engine.SendToType("AndroidMMReceiver", "BuyFail", (string)args[2]);
					break;
				case "openTencentPay":
					Engine.SendToType("AndroidPurchaseController", "BuyResult", "1");
					break;
			}
		}

		public void CallStatic(string methodName, params object[] args)
		{
			Debug.Log("[android] " + className + "." + methodName + "(" + Describe(args) + ")");
		}

		public void Dispose() { }

		static string Describe(object[] args)
		{
			List<string> parts = new List<string>();
			foreach (object a in args ?? new object[0])
				parts.Add(a is byte[] ? "byte[" + ((byte[])a).Length + "]" : a is AndroidJavaObject ? ((AndroidJavaObject)a).className : Convert.ToString(a));
			return string.Join(", ", parts);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }

		// UnityPlayer.currentActivity: the game's activity.
		public FieldType GetStatic<FieldType>(string fieldName)
		{
			return (FieldType)(object)new AndroidJavaObject(fieldName);
		}
	}
}
