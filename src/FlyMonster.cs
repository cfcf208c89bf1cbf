/*
 * Flies a sprite along a three-point curve from where it spawned to the shoot point, then pays out
 * and returns itself to the "BombExp" pool. Start loads the sound and hides every particle effect.
 * Init picks the clip named after the kind, and for a positive kind grows the object before iTween
 * calls Move. Move lights that kind's effect and builds the path. iTween then calls OnEnd, which
 * plays a sound, clears the effects, scores kind×1000 and may broadcast a combo.
 */
using UnityEngine;

public class FlyMonster : MonoBehaviour
{
	public tk2dSpriteAnimator myAnim;
	public ParticleSystem[] myPars;
	
	private int myKind;
	
	// Use this for initialization
	void Start () {
		SoundMgr.Instance.LoadSound("getGold");
		for(int i=0; i< myPars.Length; i++){
			myPars[i].gameObject.SetActive(false);
		}
	}
	
	public void Init(int kind = 0){
		myKind = kind;
		
		myAnim.Play( ""+kind );
		
		if(myKind>0){
			transform.localScale = Vector3.one * 0.2f;
			// Grows from 0.2 to 1.25 scale over one second; on completion iTween sends "Move" to
			// this object.
			iTween.ScaleTo( gameObject,iTween.Hash("scale",Vector3.one*1.25f,"time",1.0f,"oncomplete","Move"));	
		}else{
			Move();
		}
		
		
		
	}
	
	void Move(){
		
		if(myKind>0){
			try{
			myPars[myKind-1].gameObject.SetActive(true);
			}catch{}
		}
		
		Vector3 pos = transform.position;
		Vector3[] path = new Vector3[3];
		path[0] = pos;
		pos.z += -3.0f;
		if(myKind >0){
			// Positive kinds bend less (±20 up, ±50 sideways) and take a fixed 1.3 s; kind 0 bends
			// more (±130, ±100) and moves at a fixed speed, so its flight time depends on
			// distance.
			path[1] = pos + Vector3.up * Random.Range(-20f,20f) + Vector3.right * Random.Range(-50f,50f);
		}else{
			path[1] = pos + Vector3.up * Random.Range(-130f,130f) + Vector3.right * Random.Range(-100f,100f);;
		}
		path[2] = ShootPoint.Instance.transform.position;

		if(myKind >0){
			iTween.MoveTo(gameObject,iTween.Hash("path",path,"easetype","linear","time",1.3f,"oncomplete","OnEnd"));
		}else{
			iTween.MoveTo(gameObject,iTween.Hash("path",path,"easetype","linear","speed",1000f,"oncomplete","OnEnd"));
		}
		
	}
	
	public void OnEnd()
	{
		SoundMgr.Instance.PlaySound("getGold");
		for(int i=0; i< myPars.Length; i++){
			myPars[i].Stop();
			myPars[i].Clear();
			myPars[i].gameObject.SetActive(false);
		}
		
		if(myKind>0){
			ScoreMgr.Instance.AddScore(myKind*1000);
			ScoreMgr.Instance.ShowScoreAt(transform.position,myKind*1000);
		}

		
		if(LevelMgr.Instance.IsNormalLevel() && myKind >0){
			Messenger<int>.Broadcast("OnComboed",myKind+1);
		}
		
		if(PoolManager.Pools["BombExp"].IsSpawned(transform)){
			iTween.Stop(gameObject);
			PoolManager.Pools["BombExp"].Despawn(transform);
		}
		
	}
}
