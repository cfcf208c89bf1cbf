/*
 * Static bridge to the Android side: each method reaches UnityPlayer's current activity, or a new
 * FileUtil object, and invokes a Java method by name, with using blocks disposing the Java handles
 * afterwards. Login and logout pass the activity itself as their only argument, the share methods
 * send raw image bytes with a 0 or 1 selector, and quit sends nothing. Only the two file methods
 * catch exceptions; they log the stack trace instead of throwing, while the others let Java-side
 * failures propagate to the caller.
 */
using System;
using UnityEngine;

public class AndroidUtil
{

    public static void Login()
    {
        using (var pluginClass = new
        AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (var actObj = pluginClass.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                actObj.Call("login", new object[] { actObj });
            }
        }
    }

    public static void logout()
    {
        using (var pluginClass = new
        AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (var actObj = pluginClass.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                actObj.Call("logout", new object[] { actObj });
            }
        }
    }

    public static void GiftConvertPng(string filePath)
    {
        try
        {
            // Creating the AndroidJavaObject runs FileUtil's no-argument Java constructor before
            // the static call is made through it.
            using (var actObj = new
            AndroidJavaObject("com.lanvevan.zuma.FileUtil"))
            {
                actObj.CallStatic("gifConvertPng", filePath);
            }
        }
        catch (Exception e)
        {
            Debug.Log("gifConvertPng has exception: " + e.StackTrace);
        }

    }

    public static void shareToWXFriendCircle(byte[] image, byte[] thumbImage)
    {
        using (var pluginClass = new
            AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (var actObj = pluginClass.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                // The leading 1 is the only difference from shareToWXFriend, which sends 0 to the
                // same wxShare method.
                actObj.Call("wxShare", new object[] { 1, image, thumbImage });
            }
        }
    }

    public static void shareToWXFriend(byte[] image, byte[] thumbImage)
    {
        using (var pluginClass = new
            AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (var actObj = pluginClass.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                actObj.Call("wxShare", new object[] { 0, image, thumbImage });
            }
        }
    }

    public static void compressPng(string filePath, int width, int height)
    {
        try
        {
            using (var actObj = new
            AndroidJavaObject("com.lanvevan.zuma.FileUtil"))
            {
                // The path, width and height go to Java unchecked, so any validation happens on
                // the Java side.
                actObj.CallStatic("compressPng", filePath, width, height);
            }
        }
        catch (Exception e)
        {
            Debug.Log("gifConvertPng has exception: " + e.StackTrace);
        }

    }

    public static void Quit()
    {
        using (var pluginClass = new
            AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (var actObj = pluginClass.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                // Unlike login and logout, quit is called with no arguments.
                actObj.Call("quit");
            }
        }
    }
}
