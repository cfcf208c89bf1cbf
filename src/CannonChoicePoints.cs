/*
 * Builds one indicator dot per cannon by cloning a template, marks the player's current cannon as
 * chosen and centers the row. ChoicePoint later moves the highlight by matching each dot's name.
 */
using UnityEngine;
using System.Collections.Generic;

public class CannonChoicePoints : MonoBehaviour {
	public GameObject pointObj;
	public UIGrid grid;
	private int gridWidth = 50;
	private int backgroundWidth = 540;
	private List<UISprite> spriteList = new List<UISprite>();
	// Use this for initialization
	void Start () {
		Player player = Player.Instance;
		List<Cannon> cannonList = ResourcesMgr.Instance.CannonList;
		foreach(Cannon cannon in cannonList){
			GameObject objPoint = (GameObject)Instantiate(pointObj,pointObj.transform.localPosition,pointObj.transform.localRotation);
			objPoint.transform.parent = pointObj.transform.parent;
			objPoint.transform.localScale = pointObj.transform.localScale;
			UISprite sprite = objPoint.GetComponent<UISprite>();
			// The name encodes the cannon's Order so that ChoicePoint can find the dot by name.
			sprite.name = "point-"+cannon.Order;
			// A CurCannonId of 0 is treated as no choice yet, in which case the cannon with Id 1
			// is highlighted.
			if((player.CurCannonId == 0 && cannon.Id==1) || player.CurCannonId == cannon.Id){
				sprite.spriteName = "point-choice";
			}else{
				sprite.spriteName = "point-unchoice";
			}
			spriteList.Add(sprite);
		}
		grid.Reposition();
		int count = cannonList.Count;
		Vector3 old = gameObject.transform.localPosition;
		// Shifts the row left by half its width using integer math. For example, 4 cannons at 50
		// units give x = -100, and 3 give -150/2 = -75.
		Vector3 newPosition = new Vector3(-gridWidth*count/2,old.y,old.z);
		gameObject.transform.localPosition = newPosition;

		// The template is hidden only after cloning, so the copies keep its active state.
		pointObj.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void ChoicePoint(int order){
		string spriteName = "point-"+order;
		foreach(UISprite sprite in spriteList){
			if(sprite.name.Equals(spriteName)){
				sprite.spriteName = "point-choice";
			}else{
				sprite.spriteName = "point-unchoice";
			}
		}
	}
	
}
