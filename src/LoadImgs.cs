/*
 * Loads textures for UITexture widgets from files, falling back to images under Resources, and
 * keeps loaded textures in a static cache keyed by file path. LoadPersistentDataPathImg picks the
 * fallback when the file is missing and otherwise hands over to LoadLocalHeadImg; LoadMailHeadImg
 * reads without caching. CheckGifFile tests a file's first two bytes, and GetCapture saves and
 * passes on a screenshot.
 */
using System;
using System.IO;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LoadImgs {
    /// <summary>
    /// A missing file's fallback is cached under that file's path, so it is served from the cache
    /// even if the file appears later.
    /// </summary>
    public static Dictionary<string, Texture2D> dicTexture = new Dictionary<string, Texture2D>();
    /// <summary>
    /// 首先去persistentDataPath下加载图片，如果不存在，则加载defaultImgs下的图片
    /// </summary>
    /// <param name="headImgTexture"></param>
    public static void LoadPersistentDataPathImg(string fileName, string filePath, UITexture headImgTexture)
    {
        if (!File.Exists(filePath))
        {
            if (dicTexture.ContainsKey(filePath))
            {
                headImgTexture.mainTexture = dicTexture[filePath];
            }
            else
            {
                headImgTexture.mainTexture = Resources.Load("DefaultImgs/" + fileName) as Texture2D;
                dicTexture.Add(filePath, (Texture2D)Resources.Load("DefaultImgs/" + fileName));
            }
            return;
        }
        LoadLocalHeadImg(filePath, headImgTexture);
    }

    public enum FileExtension
    {
        JPG = 255216,
        GIF = 7173,
        PNG = 13780,
        SWF = 6787,
        RAR = 8297,
        ZIP = 8075,
        _7Z = 55122,
        VALIDFILE = 9999999
    } 

    public static void LoadLocalHeadImg(string filePath, UITexture headImgTexture)
    {
        if (dicTexture.ContainsKey(filePath))
        {
            headImgTexture.mainTexture = dicTexture[filePath];
            return;
        }

        try
        {
            // LoadImage resizes the texture to the decoded image, so the initial 100x100 does not
            // limit it.
            Texture2D headTexture = new Texture2D(100, 100);
            byte[] bytes;
            bytes = File.ReadAllBytes(filePath);
            headTexture.LoadImage(bytes);

            headImgTexture.mainTexture = headTexture;
            dicTexture.Add(filePath, headTexture);
        }
        catch (Exception e)
        {
            Debug.Log(e);
        } 
    }

	/// <summary>
	/// 加载邮件头像
	/// </summary>
	/// <param name="headImg"></param>
	public static void LoadMailHeadImg(string filePath,UITexture headImg){
		if (!File.Exists (filePath)) {
			// Mail images fall back to the default head image and are read anew on every call.
			headImg.mainTexture = Resources.Load("DefaultImgs/head") as Texture2D;
			return;
		}
		try {
			Texture2D headTexture = new Texture2D(100, 100);
			byte[] bytes;
			bytes = File.ReadAllBytes(filePath);
			headTexture.LoadImage(bytes);
			headImg.mainTexture = headTexture;
		} catch (Exception e) {
			Debug.Log(e);
		}
	}
    public static bool CheckGifFile(string filePath)
    {
        FileStream fs = new FileStream(filePath, FileMode.Open);
        BinaryReader r = new BinaryReader(fs);
        String fileclass = "";

        // Read errors, such as a file under two bytes, are rethrown after finally closes the
        // stream; a missing file already throws when the stream opens.
        try
        {
            byte buffer;
            // The two bytes' decimal texts are joined, so 12 and 34 give "1234", and parsed as a
            // FileExtension; text that does not parse becomes VALIDFILE.
            buffer = r.ReadByte();
            fileclass = buffer.ToString();
            buffer = r.ReadByte();
            fileclass += buffer.ToString();
            FileExtension result;

            try
            {
                result = (FileExtension)Enum.Parse(typeof(FileExtension), fileclass);
            }
            catch
            {
                result = FileExtension.VALIDFILE;
            }

            if (result == FileExtension.GIF)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        catch
        {

            throw;
        }
        finally
        {
            fs.Close();
        }
    }

	public static IEnumerator GetCapture()
	{
		// Waits for the end of the frame so the rendered screen can be read, which means it must
		// be started with StartCoroutine.
		yield return new WaitForEndOfFrame();
		int width = Screen.width;
		int height = Screen.height;
		Texture2D tex=new Texture2D(width,height, TextureFormat.RGB24, false);
		tex.ReadPixels(new Rect(0,0,width,height),0,0, true);
		byte[]pngBytes=tex.EncodeToPNG();
		File.WriteAllBytes(Application.persistentDataPath + "/screencapture.png" ,pngBytes);

        // Screens under 960 pixels high pass 640 and 960 to the compress call and others pass 580
        // and 960; the file is then read back and handed to the share call.
        if (height < 960)
        {
            AndroidUtil.compressPng(Application.persistentDataPath + "/screencapture.png", 640, 960);
        }
        else
        {
            width = Convert.ToInt32((width / (height * 1.0f / 960)));
            height = 960;
            AndroidUtil.compressPng(Application.persistentDataPath + "/screencapture.png", 580, 960);
        }
		Texture2D t =new Texture2D(100,100);
		byte[] byteImgs = File.ReadAllBytes(Application.persistentDataPath + "/screencapture.png");
		AndroidUtil.shareToWXFriendCircle(byteImgs, byteImgs);
		UnityEngine.Object.Destroy(tex);
		UnityEngine.Object.Destroy(t);
    }

}
