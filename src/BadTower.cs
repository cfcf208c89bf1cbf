/*
 * A tower that every cdTime seconds picks a spot in the monster chain and shoots an enemy ball
 * there. It has 3 hit points, shown by clipping mySlider's width. When AddHealth drives those
 * points to zero, it pauses the monster list, spins and shrinks off screen, and calls OnGameWin
 * 0.8 seconds later. While alive, each tower sits in the static btList, which IfBadTowerCollision
 * searches.
 */
using UnityEngine;

public class BadTower : Tower {

	private float startTime;
	public static System.Collections.Generic.List<BadTower> btList = new System.Collections.Generic.List<BadTower>();
	private float searchRangeSqr = 90000;
	private float cdTime = 5f;
	private bool isDead =false;
	
	private float maxHp = 3f;
	private float myHp = 3f;
	private float scale =1f;
	private float driftStep =1f;
	
	private Monster mMonster;

	public bool isRunMonster = false;
	public Monster monsterPrefab;
	public tk2dSpriteAnimator myAnim;
	public tk2dClippedSprite mySlider;

	// Use this for initialization
	protected void Start () {
		base.Start();
		this.startTime = Time.time;
		this.maxHp = 3;
		myHp = 3;
		isDead = false;
		mySlider.ClipRect = new Rect(0,0,myHp/maxHp,1);
		if(!btList.Contains(this)){
			btList.Add(this);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(Time.time-this.startTime > this.cdTime && !isDead ){
			if(!MonsterListMgr.Instance.IsPushingBall()){
				this.startTime = Time.time;
				this.SearchAndFire();
			}else{
				// Backdating startTime by cdTime minus one second makes the cooldown test pass
				// again one second later. With cdTime 5 and now t, startTime is t-4, so the tower
				// retries each second while balls are pushing instead of waiting the full 5
				// seconds.
				this.startTime = Time.time-this.cdTime+1;
			}
		}
		
		// Death animation, run once per frame. Scale drops by 0.01 each frame, so it takes about
		// 100 frames to reach zero. The drift grows by 0.2 each frame, and the tower moves up
		// twice as far as it moves left.
		if(isDead && scale > 0){
			scale -= 0.01f;
			driftStep+=0.2f;
			transform.position = new Vector3(transform.position.x-driftStep,transform.position.y+driftStep*2,0);
			transform.localScale = new Vector3(scale,scale,scale);
			transform.Rotate(new Vector3(0,0,10));
		}
	}
	
	protected void OnDestroy(){
		base.OnDestroy();
		
		if(btList.Contains(this)){
			btList.Remove(this);
		}
	}
	public static bool IfBadTowerCollision(Monster m){
	bool ret = false;
	foreach (BadTower bt in btList) {
		// 6400 is 80 squared, so a monster within 80 units of any live tower counts as a hit.
		if(Vector3.SqrMagnitude(bt.transform.position - m.transform.position) < 6400){
			ret = true;
			break;
		}
	}
	return ret;
		
	}
	public void AddHealth(float delta){
		this.myHp += delta;
		this.mySlider.ClipRect = new Rect(0,0,myHp/maxHp,1);
		// Testing against 0.01 rather than exactly zero still ends the tower when fractional
		// damage leaves a tiny positive remainder.
		if(myHp <= 0.01f	) {
			base.Invoke("OnDeath",0.8f);
			isDead = true;
			MonsterListMgr.Instance.Pause = true;
			// Leaving btList at once stops collision checks from hitting the tower while its death
			// animation plays.
			if(btList.Contains(this)){
				btList.Remove(this);
			}
		}
	}
	void OnDeath(){
		MonsterListMgr.Instance.OnGameWin();
	}
	private void SearchAndFire(){
		System.Collections.Generic.List<Monster> chain = MonsterListMgr.Instance.GetMyList();
		
		if(chain.Count < 2){
			return;
		}
		
		// The integer Random.Range excludes its upper bound, so start falls in 1..Count-2. With
		// exactly two monsters this gives 1, and the loop below never runs, so nothing is fired.
		int start = Random.Range(1,chain.Count-1);
		
		// The loop stops one short of the end because each pass also reads chain[i+1].
		for(int i = start; i < chain.Count-1 ; i++){
			
			int shotKind = chain[i].GetKind();
			// The kind read above is always overwritten: 9 for a running monster, otherwise a
			// random 1 to 3.
			if(isRunMonster){
				shotKind = 9;
			}else{
				shotKind = Random.Range(1,4);
			}
			int ballKind = chain[i].GetKind();
			int nextBallKind = chain[i+1].GetKind();
			// A shot fires only if its kind differs from both neighbours and neither neighbour is
			// kind 0. The first index that passes wins. If none passes, this cycle fires nothing,
			// though the cooldown has already restarted.
			if(shotKind != ballKind && shotKind != nextBallKind && ballKind != 0 && nextBallKind != 0){
				PreFire();
				FireTo(chain[i],shotKind);		
				break;
			}
		}
	}
	
	private void FireTo(Monster m,int kind){
		mMonster = PoolManager.Pools["MonsterPool"].Spawn(monsterPrefab.transform).GetComponent<Monster>();
		mMonster.SetKind(kind);
		mMonster.SetSpecial(SpecialState.NULL);
		mMonster.myState = MonsterState.FLYING;
		
		Vector3 startPoint = transform.position;
		// The ball aims at the path position five steps before the target's step, not at the
		// target itself.
		Vector3 endPoint = LevelMgr.Instance.GetPosByStep(m.GetStep()-5,0);
		mMonster.transform.position = startPoint;
		
		
		// z is dropped before normalizing, so the shot stays in the plane and OnShoot always gets
		// a velocity of length 1000.
		Vector3 v = new Vector3(endPoint.x - startPoint.x,endPoint.y - startPoint.y,0);
		v.Normalize();
		
		mMonster.OnShoot(v*1000);
		mMonster.IsEnemy = true;
		SoundMgr.Instance.PlaySound("shoot", false);
	}
	
	public void HandleAnimationEvent(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip){
		// Setting the delegate to null removes every completion handler, so this handler runs only
		// once.
		myAnim.AnimationCompleted = null;
	}
	
	private void PreFire(){

	}
	
}
