/*
 * Base tower: on Start it stores its position and registers with TowerMgr, and it unregisters on
 * destroy.
 */
using UnityEngine;

public class Tower : MonoBehaviour {
	
	// Use this for initialization
	protected virtual void Start () {
		oriPos = this.transform.position;
		TowerMgr.Instance.RegTower(this);
	}
	protected virtual void OnDestroy () {
		TowerMgr.Instance.RemoveTower(this);
	}
	public void OnInScene(){
	}
	
	private Vector3 oriPos;
}
