// Stand-in for NGUI's widgets (UIRect, UIWidget, UISprite, UILabel, UITexture, UIAtlas, UISpriteAnimation): they keep their state.
using System.Collections.Generic;
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	float mAlpha = 1f;

	public virtual float alpha { get { return mAlpha; } set { mAlpha = value; } }
}

public class UIWidget : UIRect
{
	public int depth;
	public int width = 100;
	public int height = 100;
}

public class UIBasicSprite : UIWidget
{
	public float fillAmount = 1f;
}

public class UISprite : UIBasicSprite
{
	UIAtlas mAtlas;
	string mSpriteName = string.Empty;

	public string spriteName { get { return mSpriteName; } set { mSpriteName = value; } }

	// A sprite in a scene file always has an atlas; with none given, a blank one lists this sprite's name.
	public UIAtlas atlas
	{
		get
		{
			if (mAtlas == null)
			{
				GameObject asset = new GameObject("Atlas");
				asset.inactiveAsset = true;
				mAtlas = asset.AddComponent<UIAtlas>();
				mAtlas.spriteList.Add(new UISpriteData { name = mSpriteName });
			}
			return mAtlas;
		}
		set { mAtlas = value; }
	}
}

public class UILabel : UIWidget
{
	public enum Effect { None, Shadow }

	string mText = string.Empty;

	public string text { get { return mText; } set { mText = value; } }
	public int fontSize = 16;
	public Effect effectStyle = Effect.None;
}

public class UITexture : UIWidget
{
	public Texture mainTexture;
}

public class UISpriteData
{
	public string name = string.Empty;
}

public class UIAtlas : MonoBehaviour
{
	public List<UISpriteData> spriteList = new List<UISpriteData>();
}

public class UISpriteAnimation : MonoBehaviour
{
	public int framesPerSecond = 30;
	public bool loop = true;
}
