/*
 * Fills the cannon carousel with one CannonSprite clone per cannon, placed under this object, when
 * the component starts. GetCurrentCannon reports which cannon the centering helper currently holds
 * in the middle, and Recenter snaps the view to a child.
 */
using UnityEngine;
using System.Collections.Generic;

public class CannonInfoMgr : MonoBehaviour {
public CannonInfo cannonInfo;
public UIGrid grid;
public CannonSprite tmpCannonSprite;
public UICenterOnChild uicenter;
public UIScrollView dragPannel;

private List<CannonSprite> cannonSpriteList = new List<CannonSprite>();

	// Use this for initialization
	void Start () {
		Refresh();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Returns null while no child is centered, so a caller that stores the result as the selection
	/// must expect null.
	/// </summary>
	public Cannon GetCurrentCannon(){
		GameObject cannonGameObject = uicenter.centeredObject;
		if(cannonGameObject!=null){
			return cannonGameObject.GetComponent<CannonSprite>().Cannon;
		}else{
			return null;
		}
	}

	public void Recenter(){
		uicenter.Recenter();
	}
	private void Refresh(){
		Clear();
		List<Cannon> cannonList = ResourcesMgr.Instance.CannonList;
		PlayerCannon tmpPlayerCannon = Player.Instance.GetCurPlayerCannon();
		foreach(Cannon cannon in cannonList){
			// Each clone is activated explicitly because the template object may be inactive.
			GameObject objCannon = (GameObject)Instantiate(tmpCannonSprite.gameObject);
			objCannon.transform.parent = gameObject.transform;
			objCannon.transform.localScale = tmpCannonSprite.gameObject.transform.localScale;
			objCannon.SetActive(true);
			CannonSprite cannonSprite = objCannon.GetComponent<CannonSprite>();
			cannonSprite.Cannon = cannon;
			cannonSpriteList.Add(cannonSprite);
		}
		// Lays the new children out on the grid so that centering has positions to work with.
		grid.Reposition();
	}
	/// <summary>
	/// Destroys the game object of every sprite held in the list.
	/// </summary>
	public void Clear(){
		foreach(CannonSprite cannonSprite in cannonSpriteList){
			Destroy(cannonSprite.gameObject);
		}
	}
}
