using System.Collections;
using System.Xml;
using UnityEngine;

/// <summary>
/// Compares this build's versions with the server's. The server's version text, read from the
/// image server at serverVersionUrl, is "programVersion|resourceVersion". The server versions
/// stay null until a fetch succeeds; the first fetch starts with the component.
/// </summary>
public class CompareVersion : MonoBehaviour
{
	public const string currentProgramVersion = "1.0.0";
	public const string currentResourceVersion = "1.0.0";

	public static string serverProgramVersion;
	public static string serverResourceVersion;

	public static string serverVersionUrl
	{
		get
		{
			XmlElement settings = XmlUtil.LoadXmlFile("settings").DocumentElement;
			return "http://" + settings.GetAttribute("server-ip") + ":" + settings.GetAttribute("img-port") + "/project-imgserver/version";
		}
	}

	void Start()
	{
		StartCoroutine(InitServerVersion(serverVersionUrl));
	}

	public IEnumerator InitServerVersion(string url)
	{
		WWW www = new WWW(url);
		yield return www;
		if (string.IsNullOrEmpty(www.error))
		{
			string[] versions = www.text.Trim().Split('|');
			serverProgramVersion = versions[0];
			serverResourceVersion = versions[1];
		}
	}
}
