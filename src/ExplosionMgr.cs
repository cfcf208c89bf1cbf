/*
 * Plays the game's visual effects and pools their objects. Callers ask for an effect at a
 * position, and the method spawns the matching prefab from a named PoolManager pool and places it,
 * often also tinting, playing or starting it. Start creates many effect instances ahead of time,
 * and Awake prepares the color table before any Start runs. The gold-coin calls share showPar and
 * flashPar, so they must run in order: ShowGoldCoinEffect, then FlashOfLightEffect, then
 * DispGoldCoin. MakePath moves particles along iTween paths and keeps them in _pathPar and
 * _pathPar2 so they can be despawned later.
 */
using UnityEngine;
using PathologicalGames;

public class ExplosionMgr: SingletonDestroyable<ExplosionMgr>
{
	public ParticleSystem bombPar;
	public ParticleSystem colorErasePar;
	public ParticleSystem showGoldCoin;
	public ParticleSystem goldCoinDisp;
	public ParticleSystem electricPar;
	public ParticleSystem colorChangePar;
	public ParticleSystem pathPar;
	public ParticleSystem timeAddPar;
	public CounterMissile counterMissile;
	public ParticleSystem birdPar;

	public ParticleSystem[] comboPar;
	public ParticleSystem[] pingJiaPar;
	public ParticleSystem nicePar;
	public ParticleSystem icePar;
	public ParticleSystem fireBombPar;
	public ParticleSystem crystalPar;
	public FlyMonster flyPrefab;
	public FlashOfLightDespawned flashOfLight;
	
	/// <summary>
	/// Set by ShowGoldCoinEffect and read later by FlashOfLightEffect and GoldCoinDispEffect as
	/// their anchor, so those calls need it to exist first.
	/// </summary>
	ParticleSystem showPar;
	/// <summary>
	/// Set by FlashOfLightEffect; DispGoldCoin later calls flashDespawned on it.
	/// </summary>
	FlashOfLightDespawned flashPar;
	/// <summary>
	/// Only the latest instance per path is kept, so a second MakePath before completion replaces
	/// the reference that PathComplete or Path2Complete despawns.
	/// </summary>
	ParticleSystem _pathPar;
	ParticleSystem _pathPar2;

	/// <summary>
	/// The public setter lets other code replace the shared instance that the static calls in this
	/// document go through.
	/// </summary>
	public new static ExplosionMgr Instance { 
		get { 
			return mInstance; 
		} 
		set { 
			mInstance = value;
		} 
	}
	
	// Use this for initialization
	void Awake () {
		// Runs in Awake, so for objects loaded with the scene it happens before any Start, ahead
		// of effects that tint through UtilAlgorithm.GetColorByKind.
		UtilAlgorithm.InitDic ();
	}
	
	void Start () {
		// Creates 15 bird, 15 fly, 10 electric, 10 color-change and 10 time-add instances in the
		// BombExp pool, parked at y = 1000.
		for (int i = 0; i < 15; ++i) {
			Transform newObj = PoolManager.Pools ["BombExp"].Spawn (birdPar.transform);
			newObj.position = Vector3.up * 1000;
		}
		for (int i = 0; i < 15; ++i) {
			Transform newObj = PoolManager.Pools ["BombExp"].Spawn (flyPrefab.transform);
			newObj.position = Vector3.up * 1000;
			FlyMonster fly = newObj.GetComponent<FlyMonster>();
			// Each fly is run through Init(0) and then OnEnd right after it spawns.
			fly.Init (0);
			fly.OnEnd();
		}
		for (int i = 0; i < 10; ++i) {
			Transform newObj = PoolManager.Pools ["BombExp"].Spawn (electricPar.transform);
			newObj.position = Vector3.up * 1000;
		}
		for (int i = 0; i < 10; ++i) {
			Transform newObj = PoolManager.Pools ["BombExp"].Spawn (colorChangePar.transform);
			newObj.position = Vector3.up * 1000;
		}
		for (int i = 0; i < 10; ++i) {
			Transform newObj = PoolManager.Pools ["BombExp"].Spawn (timeAddPar.transform);
			newObj.position = Vector3.up * 1000;
			// Each time-add instance gets SetUp(0) and then OnCollected right away.
			newObj.GetComponent<TimeAddBonus>().SetUp(0);
			newObj.GetComponent<TimeAddBonus>().OnCollected();
		}

		SoundMgr.Instance.LoadSound ("bomb");
		SoundMgr.Instance.LoadSound ("colorChange");
	}

	public void FlashOfLightEffect(){
		flashPar = PoolManager.Pools ["BonusPool"].Spawn (flashOfLight.transform).GetComponent<FlashOfLightDespawned>();
		// Subtracting Vector3.back * 2 moves the flash 2 units toward +z from the gold-coin
		// effect.
		flashPar.transform.position = showPar.transform.position - (Vector3.back * 2);
		flashPar.particleSystem.enableEmission = true;
	}

	public void PlayNice(){
	}

	public void PlayIce(bool isPlay){
		// true plays the ice effect; false clears the particles already emitted and then stops it.
		if (isPlay) {
			icePar.Play();
		}
		else {
			icePar.Clear();
			icePar.Stop();
		}
	}

	public void ShowGoldCoinEffect(Vector3 pos){
		showPar = PoolManager.Pools ["BonusPool"].Spawn (showGoldCoin.transform).GetComponent<ParticleSystem>();
		// Adding Vector3.back moves the effect one unit toward -z, in front of pos.
		showPar.transform.position = pos + Vector3.back;
		showPar.transform.LookAt(new Vector3(0,1111111,0));
	}
	
	public void GoldCoinDispEffect(){
		ParticleSystem par = PoolManager.Pools ["BonusPool"].Spawn (goldCoinDisp.transform).GetComponent<ParticleSystem>();
		// Placed 50 units above the current gold-coin effect and one unit toward -z.
		par.transform.position = showPar.transform.position + Vector3.up*50 + Vector3.back;
	}

	public void DispGoldCoin(){
		GoldCoinDispEffect ();
		flashPar.flashDespawned ();
		// Clears the shared BonusTower.isBonusTowerMoving flag after the coin display and the
		// flash despawn.
		BonusTower.isBonusTowerMoving = false;
	}
	// 炸弹target效果
	public void MakeBombExp(Vector3 pos){
		ParticleSystem par = PoolManager.Pools ["BombExp"].Spawn (bombPar.transform).GetComponent<ParticleSystem>();
		par.transform.position = pos;
		par.Play ();

		SoundMgr.Instance.PlaySound ("bomb");
	}

	public void MakeCrystalPar(Vector3 pos){
		ParticleSystem par = PoolManager.Pools ["BombExp"].Spawn (crystalPar.transform).GetComponent<ParticleSystem>();
		par.transform.position = pos;
		par.Play ();
	}

	// 加时炸弹效果
	public void MakeTimeAddPar(Vector3 pos,float addTime = 5, bool isRelife = false){
		// On normal levels no time bonus spawns unless isRelife is true; addTime defaults to 5.
		if (LevelMgr.Instance.IsNormalLevel () && !isRelife)
			return;
		TimeAddBonus par = PoolManager.Pools ["BombExp"].Spawn (timeAddPar.transform,pos,Quaternion.identity).GetComponent<TimeAddBonus> ();
		par.SetUp (addTime);
	}
	public void MakeCounterMissile(Vector3 pos){
		CounterMissile missile = PoolManager.Pools["BombExp"].Spawn(counterMissile.transform,pos,Quaternion.identity).GetComponent<CounterMissile>();
	}

	public void MakeComboPar(int _index, Vector3 pos){
		// Indices above 5 return without spawning.
		if (_index > 5)
			return;
		ParticleSystem par = PoolManager.Pools ["BombExp"].Spawn (comboPar [_index].transform,pos,Quaternion.identity).GetComponent<ParticleSystem>();
		par.Play ();
	}

	public void MakePingJiaPar(int _index, Vector3 pos){
		// Indices above 4 return without spawning.
		if (_index > 4)
			return;
		ParticleSystem par = PoolManager.Pools ["BombExp"].Spawn (pingJiaPar [_index].transform, pos, Quaternion.identity).GetComponent<ParticleSystem>();
		par.Play ();
	}

	public void MakeFireBombPar(){
		// Uses the one scene instance instead of the pool, moved to the ShootPoint position each
		// time.
		fireBombPar.transform.position = ShootPoint.Instance.transform.position;
		fireBombPar.Play ();
	}

	public void MakePath(){
		Vector3[] path1 = iTweenPath.GetPath ("path1");
		// Starts at the path's first point and moves along it at speed 1500 with linear easing.
		_pathPar = PoolManager.Pools ["BombExp"].Spawn (pathPar.transform, path1 [0], Quaternion.identity).GetComponent<ParticleSystem>();
		_pathPar.Play ();
		iTween.MoveTo(_pathPar.gameObject, iTween.Hash("path", path1 , "speed", 1500, "oncomplete", "PathComplete", "easeType", iTween.EaseType.linear));

		if (LevelConfig.DoublePath) {
			// Any exception while setting up the second path is swallowed, so the first path keeps
			// playing.
			try{
				Vector3[] path2 = iTweenPath.GetPath ("path2");
				_pathPar2 = PoolManager.Pools ["BombExp"].Spawn (pathPar.transform, path2 [0], Quaternion.identity).GetComponent<ParticleSystem>();
				_pathPar2.Play ();
				iTween.MoveTo(_pathPar2.gameObject, iTween.Hash("path", path2 , "speed", 1500, "oncomplete", "Path2Complete", "easeType", iTween.EaseType.linear));
			}catch{}
		}
	}

	/// <summary>
	/// Returns the instance stored in _pathPar to BombExp.
	/// </summary>
	void PathComplete(){
		PoolManager.Pools ["BombExp"].Despawn (_pathPar.transform);
	}

	void Path2Complete(){
		PoolManager.Pools ["BombExp"].Despawn (_pathPar2.transform);
	}

	// 发射消除target时效果
	public void MakeColorEraseExp(Vector3 pos,int kind){
		ParticleSystem par = PoolManager.Pools ["BombExp"].Spawn (colorErasePar.transform).GetComponent<ParticleSystem>();
		par.transform.position = pos;
		// Tints the effect by kind before playing it, through UtilAlgorithm.GetColorByKind.
		par.startColor = UtilAlgorithm.GetColorByKind (kind);
		par.Play ();
	}

	// 发射换色target时效果
	public void MakeColorChangeExp(Vector3 pos,int kind){
		ParticleSystem par = PoolManager.Pools ["BombExp"].Spawn (colorChangePar.transform).GetComponent<ParticleSystem>();
		par.transform.position = pos + Vector3.back;
		par.startColor = UtilAlgorithm.GetColorByKind (kind);
		par.Play ();

		SoundMgr.Instance.PlaySound ("colorChange");
	}

	// 电target效果
	public void MakeElectric(Vector3 pos){
		ParticleSystem par = PoolManager.Pools ["BombExp"].Spawn (electricPar.transform).GetComponent<ParticleSystem>();
		// Placed 4 units toward -z from pos.
		par.transform.position = pos + Vector3.back*4;
		par.Play ();
	}

	public void MakeIceExp(Vector3 pos){
		// Uses the color-erase prefab without setting a tint.
		ParticleSystem par = PoolManager.Pools ["BombExp"].Spawn (colorErasePar.transform).GetComponent<ParticleSystem>();
		par.transform.position = pos;
		par.Play ();
	}

	public void MakeBirdExp(Vector3 pos, int kind){
		ParticleSystem par = PoolManager.Pools ["BombExp"].Spawn (birdPar.transform).GetComponent<ParticleSystem>();
		par.transform.position = pos;
		par.startColor = UtilAlgorithm.GetColorByKind (kind);
	}

	// 金币target
	public void MakeCoins(Vector3 pos,int count,int kind = 0){
		// Spawns count coins at pos; a count of 0 or less spawns none.
		for (int i = 0; i < count; ++i) {
			FlyMonster fly = PoolManager.Pools ["BombExp"].Spawn (flyPrefab.transform,pos,Quaternion.identity).GetComponent<FlyMonster>();
			Debug.Log("kind>>"+kind);
			fly.Init(kind);
		}
	}
}
