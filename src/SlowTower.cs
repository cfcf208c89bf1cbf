/*
 * Every 10 seconds slowing turns on for 5 seconds. Separately, CheckSlow runs every 0.3 seconds
 * from Start. While slowing is on, it marks monsters within 300 units (90000 squared) as slowed.
 * Every other monster has the flag cleared, including all of them while slowing is off.
 */
using UnityEngine;

public class SlowTower : MonoBehaviour {

	
	private float lastSlowTime;
	
	private float slowCheckInterval = 0.3f;
	private float slowCD = 10f;
	private float slowLastTime = 5;
	private float slowRangeSqr = 90000;
	private bool isSlowing;
	// Use this for initialization
	void Start () {
	 	lastSlowTime = Time.time;
		InvokeRepeating("CheckSlow",0,slowCheckInterval);
	}
	
	// Update is called once per frame
	void Update () {
		if(Time.time - lastSlowTime > slowCD){
			lastSlowTime = Time.time;

			isSlowing = true;
			Invoke("StopSlow",slowLastTime);
		}
	}
	void CheckSlow(){
		System.Collections.Generic.List<Monster> list = MonsterListMgr.Instance.GetMyList();	
		Vector3 towerpos = this.transform.position;
		
		foreach (Monster m in list) {
			Vector3 p = m.transform.position;
			if(isSlowing && Vector3.SqrMagnitude(p-towerpos) <slowRangeSqr){
				m.IsSlowed = true;
			}else{
				m.IsSlowed = false;
			}
			
		}
	}
	
	void StopSlow(){
		isSlowing = false;
	}
}
