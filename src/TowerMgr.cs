/*
 * A singleton list of live towers that ignores duplicate registrations. Awake empties it.
 * GetTowerPos returns the first registered tower's position, or Vector3.zero when none is
 * registered.
 */
using UnityEngine;

public class TowerMgr : SingletonDestroyable<TowerMgr> {

	public static TowerMgr Instance{
		get { return mInstance; }
		set { mInstance = value; }
	}
	private System.Collections.Generic.List<Tower> towerList = new System.Collections.Generic.List<Tower>();
	
	public void RegTower(Tower t){
		if(!towerList.Contains(t)){
			towerList.Add(t);
		}
	}
	public void RemoveTower(Tower t){
		if(towerList.Contains(t)){
			towerList.Remove(t);
		}
	}
	
	// Use this for initialization
	void Awake () {
		towerList.Clear();
	}
	
	public void OnInScene(){
		foreach (Tower c in towerList) {
			c.OnInScene();
		}
	}
	
	public Vector3 GetTowerPos(){
		if(towerList.Count > 0){
			return towerList[0].transform.position;
		}
		return Vector3.zero;
	}
}
