/*
 * Displays one reward entry as an icon, a name and an amount. ItemId and Amount must be set before
 * Start runs, and BonusMgr sets them right after cloning.
 */
using UnityEngine;

public class EverydayBonus : MonoBehaviour {

	private int itemId;
	private int amount;

	public UITexture texture;
	public UILabel numberLabel;
	public UILabel nameLabel;

	// Use this for initialization
	void Start () {
		Item item = ResourcesMgr.Instance.GetItem (itemId);
		// An unknown item id leaves the icon and name as they are in the template; the amount is
		// still shown.
		if (item != null) {
			LoadImgs.LoadPersistentDataPathImg (item.Img, Application.persistentDataPath + "/" + item.Img + ".png", texture);
			nameLabel.text = item.Name;
		}
		numberLabel.text = amount.ToString ();
	}

	public int ItemId {
		get {
			return itemId;
		}
		set {
			itemId = value;
		}
	}

	public int Amount {
		get {
			return amount;
		}
		set {
			amount = value;
		}
	}
}
