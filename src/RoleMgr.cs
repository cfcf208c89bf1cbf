/*
 * Builds the cannon picker by splitting ResourcesMgr.CannonList into two pages, Order below 4 and
 * the rest. It clones the Role prefab once per page under the grid and hands each clone its list.
 * The panel is shown and hidden by moving it on and off screen, and the left and right buttons
 * jump the scroll view to either end.
 */
using UnityEngine;
using System.Collections.Generic;

public class RoleMgr : MonoBehaviour {

	public Role rolePre;
	public UIGrid grid;
	public GameObject roleObj;
	public UIScrollView draggablePanel;
	public UIButton leftButton;
	public UIButton rightButton;
	public UICenterOnChild uiCenter;
	List<Cannon> firstCannonList = new List<Cannon>();
	List<Cannon> lastCannonList = new List<Cannon>();
	Dictionary<int,List<Cannon>> cannonDic = new Dictionary<int, List<Cannon>>();
	List<List<Cannon>> cannonPages = new List<List<Cannon>>();
	List<Role> roleList = new List<Role>();
	List<Cannon> cannonList = new List<Cannon>();
	// Use this for initialization
	void Start () {
		Refresh();
		// If the current cannon is on the second page, the view starts scrolled to it; Close then
		// moves the panel off screen until Open is called.
		if(ResourcesMgr.Instance.GetCannon(Player.Instance.CurCannonId).Order >= 4){
			RightButton();
		}
		Close();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void Refresh(){
		int i = 1;
		Clear();
		cannonList = ResourcesMgr.Instance.CannonList;
		foreach(Cannon cannon in cannonList){
			if(cannon.Order < 4){
				firstCannonList.Add(cannon);
			}else{
				lastCannonList.Add(cannon);
			}
		}
		cannonPages.Add(firstCannonList);
		cannonPages.Add(lastCannonList);
		foreach(List<Cannon> page in cannonPages){
			GameObject roleGameObject = Instantiate(rolePre.gameObject) as GameObject;
			roleGameObject.transform.parent = grid.gameObject.transform;
			roleGameObject.transform.localScale = rolePre.gameObject.transform.localScale;
			roleGameObject.SetActive(true);
			Role role = roleGameObject.GetComponent<Role>();
			role.RoleList = page;
			// Pages are numbered from 1 in build order, so the first page gets i = 1 and the
			// second page gets i = 2.
			role.i = i++;
			roleList.Add(role);
		}
		// The prefab is hidden after cloning so that only the clones take part in the grid layout.
		rolePre.gameObject.SetActive(false);
		grid.Reposition();
	}

	void Clear(){
		cannonList.Clear();
		foreach(Role role in roleList){
			if(role!=null){
				Destroy(role.gameObject);
			}
		}
		roleList.Clear();
	}

	public void Open(){
		LevelChooseController.isButtonPressed = true;
		roleObj.transform.localPosition = new Vector3(0,0,0);
	}

	public void Close(){
		// Moves the panel 10000 units up rather than deactivating it, so the Role components keep
		// updating.
		roleObj.transform.localPosition = new Vector3(0,10000f,0);
	}
	
	public void LeftButton(){
		// A horizontal drag amount of 0 shows the first page and 1 shows the last page.
		draggablePanel.SetDragAmount(0f,1f,false);
	}

	public void RightButton(){
		draggablePanel.SetDragAmount(1f,1f,false);
	}
}
