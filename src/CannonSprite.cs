/*
 * Loads the assigned cannon's image from the persistent data path into the texture in Start. The
 * Cannon property must be set before Start runs, because later assignments do not reload the
 * image.
 */
using UnityEngine;
using ICSharpCode.SharpZipLib.Zip;

public class CannonSprite : MonoBehaviour
{
	private Cannon cannon;
	public UITexture texture;
	// Use this for initialization
	void Start ()
	{
        if (cannon != null) {
            string texturePath = Application.persistentDataPath + "/" + cannon.Img + ".png";
            LoadImgs.LoadPersistentDataPathImg(cannon.Img, texturePath, texture);
        }
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

	public Cannon Cannon {
		get {
			return cannon;
		}
		set {
			cannon = value;
		} 
	}
}
