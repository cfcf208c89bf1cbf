/*
 * Every 9 seconds the tower spawns a pooled Bonus 50 units above itself and records it in the
 * static bonusList. A passing monster collects it through CheckBonusCollsion, which scores 1000
 * and calls Bonus.SelfDespawn. SelfDespawn returns the bonus to its pool and removes it from the
 * list through RemoveBonus. The static isBonusTowerMoving flag keeps the animation frozen on frame
 * 1 whenever it is false.
 */
using UnityEngine;

public class BonusTower : Tower {

	public Bonus bonusPrefab;
	private float startTime;
	private float lastBonusTime;
	private float bonusTimeCD = 9;
	private static System.Collections.Generic.List<Bonus> bonusList = new System.Collections.Generic.List<Bonus>();
	public tk2dSpriteAnimator BonusTowerAnim;
	public static bool isBonusTowerMoving = false;
	
	// Use this for initialization
	protected void Start () {
		base.Start();
		startTime = 0;
		lastBonusTime = Time.time;
		// The list is static and outlives the scene, so a new tower starts with it empty.
		bonusList.Clear();
		BonusTowerAnim.SetFrame(1);
		BonusTowerAnim.Stop();
	}
	
	// Update is called once per frame
	void Update () {
	 
		if(Time.time - lastBonusTime > bonusTimeCD){
			lastBonusTime = Time.time;
			CreateBonus();
		}
	
		// The flag is set true only in CreateBonus; while it is false, every frame holds frame 1.
		if(isBonusTowerMoving == false){
			BonusTowerAnim.SetFrame(1);
			BonusTowerAnim.Stop();
		}
	}
	private void CreateBonus(){

		Bonus nbonus = PoolManager.Pools["BonusPool"].Spawn(bonusPrefab.transform).GetComponent<Bonus>();
		nbonus.transform.position = this.transform.position + Vector3.up*50 + Vector3.back;
		bonusList.Add(nbonus);
		ExplosionMgr.Instance.ShowGoldCoinEffect(this.transform.position);
		ExplosionMgr.Instance.FlashOfLightEffect();
		BonusTowerAnim.Play();
		isBonusTowerMoving = true;
	}
	 void OnDestroy(){
		base.OnDestroy();
		bonusList.Clear();
	}

	public static void RemoveBonus(Bonus bonus){
		bonusList.Remove(bonus);
	}
	
	public static bool CheckBonusCollsion(Monster m){
		bool ret = false;
		if(bonusList.Count < 1){
			return ret;
		}
		Vector3 monsterPos = m.transform.position;
		for (int i = 0; i < bonusList.Count; i++) 
		{
			Vector3 bonusPos= bonusList[i].transform.position;
			// 3600 is 60 squared, so the pickup radius is 60 units.
			if(Vector3.SqrMagnitude(monsterPos-bonusPos) <3600) {
				ret = true;
				ScoreMgr.Instance.AddScore(1000);
				
				ScoreMgr.Instance.ShowScoreAt(bonusPos,1000);
				// SelfDespawn removes this entry from bonusList during the loop, so the loop must
				// break right after.
				bonusList[i].SelfDespawn();
			
				break;
			}
		}
		return ret;
	}
}
