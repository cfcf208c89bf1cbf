/*
 * Spawns and tracks in-game bosses from the "BombExp" pool and routes hits to them. Each Create
 * method loads its prefab from Resources on first use, spawns and sets up the boss, adds it to
 * myBosses and raises the static HasBoss. DespawnBoss removes a boss and clears HasBoss once none
 * remain. CheckBombed and CheckCollision compare a point with every tracked boss using squared
 * distances in the x/y plane.
 */
using UnityEngine;
using System.Collections.Generic;

public class BossMgr : SingletonDestroyable<BossMgr> {

    private GameObject bossPrefab;
    private GameObject bullBossPrefab;
    private GameObject tweenBossPrefab;

    private List<InGameBoss> myBosses = new List<InGameBoss>();

    /// <summary>
    /// Static, so it outlives this instance; Awake and OnDestroy set it back to false.
    /// </summary>
    public static bool HasBoss;

    public static BossMgr Instance {
        get { return mInstance; }
        set { mInstance = value; }
    }    
	// Use this for initialization
	void Awake () {
        HasBoss = false;
	}
    void OnDestroy() {
        HasBoss = false;
    }

    public void CreateBossAt(Vector3 pos, BOSSTYPE bossType, FIRETYPE fireType = FIRETYPE.NORMAL,float _cd = 5f,int _fireCount = 1,float scale = 1f, bool hideHealth = false, int _maxHealth = 3)
    {
        HasBoss = true;
        if (bossPrefab == null) {
            bossPrefab = Resources.Load("Prefabs/InGameBoss") as GameObject;
        }
        NormalBoss nb = PoolManager.Pools["BombExp"].Spawn(bossPrefab.transform,pos,Quaternion.identity).GetComponent<NormalBoss>();
        nb.SetUp(bossType, fireType, _cd, _fireCount, scale, hideHealth,_maxHealth);
        myBosses.Add(nb);
    }

    public void CreateBullBoss()
    {
        HasBoss = true;
        if (bullBossPrefab == null)
        {
            bullBossPrefab = Resources.Load("Prefabs/BullBoss") as GameObject;
        }
        BullBoss bb = PoolManager.Pools["BombExp"].Spawn(bullBossPrefab.transform).GetComponent<BullBoss>();
        bb.SetUp(1f, 3);
        myBosses.Add(bb);
    }

    public void CreateTweenBoss() {
        HasBoss = true;
        if (tweenBossPrefab == null) {
            tweenBossPrefab = Resources.Load("Prefabs/TweenBoss") as GameObject;
        }
        // Both counters are shared by all TweenBoss instances. They must be reset before the two
        // spawns, because SetUp assigns each boss its id from totalNum.
        TweenBoss.canHurtId = 0;
        TweenBoss.totalNum = 0;
        TweenBoss tb1 = PoolManager.Pools["BombExp"].Spawn(tweenBossPrefab.transform).GetComponent<TweenBoss>();
        TweenBoss tb2 = PoolManager.Pools["BombExp"].Spawn(tweenBossPrefab.transform).GetComponent<TweenBoss>();
        tb1.SetUp(BOSSTYPE.MOVING, FIRETYPE.NORMAL, 5f, 1, 1f, false, 3) ;
        tb2.SetUp(BOSSTYPE.MOVING, FIRETYPE.MAGIC, 5f, 1, 1f, false, 3) ;
        // Links each twin to the other, so a hit on one can refresh its partner's invulnerability
        // display and both can die together.
        tb1.SetTweenBoss(tb2);
        tb2.SetTweenBoss(tb1);
        myBosses.Add(tb1);
        myBosses.Add(tb2);
    }

    public void DespawnBoss(InGameBoss boss)
    {
        // A boss is only removed and despawned while the pool still reports it as spawned; HasBoss
        // is recomputed either way.
        if (PoolManager.Pools["BombExp"].IsSpawned(boss.transform)) {
            if (myBosses.Contains(boss)) {
                myBosses.Remove(boss);
            }
            PoolManager.Pools["BombExp"].Despawn(boss.transform);
        }
        if (myBosses.Count < 1) {
            HasBoss = false;
        }
    }

    public void CheckBombed(Vector3 pos) {
        Vector3 tmpPos;
        foreach (InGameBoss ib in myBosses) {
            tmpPos = ib.transform.position;
            // Copying pos.z makes the distance test ignore depth.
            tmpPos.z = pos.z;
            // 60000 is a squared radius of about 245 units, much wider than the collision radius
            // below.
            if (Vector3.SqrMagnitude(pos - tmpPos) < 60000) {
                ib.OnBombed();
            }
        }
    }

    public bool CheckCollision(Vector3 pos) {
        Vector3 tmpPos;
        bool hit = false;
        foreach (InGameBoss ib in myBosses) {
            tmpPos = ib.transform.position;
            tmpPos.z = pos.z;
            // 6400 is 80 squared. Every boss in range is notified, not just the first.
            if (Vector3.SqrMagnitude(pos - tmpPos) < 6400) {
                hit = true;
                ib.OnCollision();
            }
        }
        return hit;
    }
}
