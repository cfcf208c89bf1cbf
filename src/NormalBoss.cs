/*
 * A boss that moves along random paths, stands still or teleports. It periodically either fires a
 * bird of a new kind into the ball chain or sends a homing bullet that sets a ball to EAT. SetUp
 * picks the movement loop from bossType: moving bosses tween through two random points and then
 * wait 2 seconds, while flashing bosses jump to a random point every 3 seconds. OnBombed stops
 * that loop and stuns the boss for 3 seconds, after which CanHurt restarts it. FireProc picks the
 * attack from myFireType.
 */
using UnityEngine;
using System.Collections.Generic;
public class NormalBoss : InGameBoss {

    public ChangeBullet bulletPrefab;
    // Use this for initialization
    public virtual void SetUp(BOSSTYPE bossType, FIRETYPE fireType, float _cdTime, int _fireCount,float _scale,bool hideHealth,int _maxHealth)
    {
        // Resolves to InGameBoss's two-argument SetUp, which resets pooled state before the fields
        // below are set.
        base.SetUp(_scale, _maxHealth);
        myBossType = bossType;
        myFireType = fireType;
        cdTime = _cdTime;
        fireCount = _fireCount;
        HideHealth(hideHealth);
        switch (bossType) {
            case BOSSTYPE.MOVING:
                StartMove();
                break;
            case BOSSTYPE.STANDING:
                break;
            case BOSSTYPE.FLASHING:
                StartFlash();
                break;
        
        }
    }

    protected void StartMove() {
        if (isDead) {
            return;
        }
        // The path starts at the current position, so the boss does not jump.
        Vector3[] path = new Vector3[3];
        path[0] = transform.position;
        path[1] = GeneratePathPoint();
        path[2] = GeneratePathPoint();
        // When the tween completes, iTween calls OnMoveEnd, which schedules the next StartMove.
        iTween.MoveTo(this.gameObject, iTween.Hash("path", path, "easetype", "linear", "speed", speed, "oncomplete", "OnMoveEnd", "name", gameObject.name));
    }

    protected void StartFlash() {
        if (isDead) {
            return;
        }
        // Flashing repeats through OnFlashEnd's Invoke, so StartFlash must be cancelled to stop
        // it.
        transform.position = GeneratePathPoint();
        OnFlashEnd();
    }

    protected void OnMoveEnd() {
        Invoke("StartMove", 2f);
    }

    private void OnFlashEnd() {
        Invoke("StartFlash", 3f);
    }

    protected Vector3 GeneratePathPoint() {
        Vector3 center = Vector3.zero;
        float x;
        float y;
        // Picks a random sign for each axis, then a magnitude: x from 100 to 300 and y from 100 to
        // CameraHeight - 80. Points therefore stay out of a central band around each axis.
        x = Random.Range(0,2) < 1 ? -1f : 1f;
        center.x = x * Random.Range(100f, 300f);
        y = Random.Range(0, 2) < 1 ? -1f : 1f;
        center.y = y * Random.Range(100f, BackgroundHeightAdaption.CameraHeight-80f);
        center.z = -3f;
        return center;
    }

    protected override void FireProc() {
        if (myFireType == FIRETYPE.MAGIC)
        {
            SearchAndFireMagic();
        }
        else {
            SearchAndFire();
        }
    }

    public override void OnBombed()
    {
        if (isDead || !canHurt) {
            return;
        }
        // Cancels whichever loop is pending; the running tween is stopped below by name.
        CancelInvoke("StartMove");
        CancelInvoke("StartFlash");
        health--;
        UpdateHealthSpr();
        if (health <= 0)
        {
            Dead();
        }
        else {
            canHurt = false;
            yunObj.SetActive(true);
            Invoke("CanHurt", 3f);
            try
            {
                iTween.StopByName(this.gameObject.name);
            }
            catch { }
        }
    }

    private void CanHurt()
    {
        canHurt = true;
        yunObj.SetActive(false);
        switch (myBossType)
        {
            case BOSSTYPE.MOVING:
                StartMove();
                break;
            case BOSSTYPE.STANDING:
                break;
            case BOSSTYPE.FLASHING:
                StartFlash();
                break;

        }
    }

    protected void SearchAndFireMagic() {
        List<Monster> tmpList = MonsterListMgr.Instance.GetMyList();
        List<Monster> targets = new List<Monster>();
        foreach (Monster m in tmpList) {
            // Candidates are balls not already marked EAT and whose kind is not 0.
            if (m.Special != SpecialState.EAT && m.GetKind() != 0)
            {
                targets.Add(m);
            }
        }
        if (targets.Count < 2)
        {//情况太糟...没球了
            return;
        }
        // Random.Range with ints excludes the upper bound, so the index falls from 1 to Count - 2,
        // skipping the first and last candidate. With 5 candidates it is 1, 2 or 3. With exactly
        // two, both bounds are 1 and index 1 is used.
        int start = Random.Range(1, targets.Count - 1);
        for (int j = 0; j < fireCount; j++)
        {
            PreFire();
            // Each round fires one bullet, so several of the fireCount bullets may land on the
            // same ball.
            FireMagic(targets[start]);
            start = Random.Range(1, targets.Count - 1);
        }
    }

    protected void SearchAndFire() {
        List<Monster> tmpList = MonsterListMgr.Instance.GetMyList();
        if (tmpList.Count < 2)
        {//情况太糟...没球了
            return;
        }
        // Uses the same 1 to Count - 2 range as above, over the whole chain.
        int start = Random.Range(1, tmpList.Count - 1);
        for (int j = 0; j < fireCount; j++)
        {
            // Scans adjacent pairs from start, drawing a fresh random kind each time. It fires at
            // the first pair where the kind differs from both balls and neither ball is kind 0. If
            // no match is found before the end, that round fires nothing.
            for (int i = start; i < tmpList.Count - 1; i++)
            {
                int fireKind;
                fireKind = UtilAlgorithm.GetRandomKind();
                int kind1 = tmpList[i].GetKind();
                int kind2 = tmpList[i + 1].GetKind();
                if (fireKind != kind1 && fireKind != kind2 && kind1 != 0 && kind2 != 0)
                {
                    PreFire();
                    FireTo(tmpList[i], fireKind);
                    break;
                }
            }
            start = Random.Range(1, tmpList.Count - 1);
        }
    }
    protected void FireTo(Monster m,int kind) {
        mMonster = PoolManager.Pools["MonsterPool"].Spawn(monsterPrefab.transform).GetComponent<Monster>();
        mMonster.SetKind(kind);
        mMonster.SetSpecial(SpecialState.NULL);
        mMonster.myState = MonsterState.FLYING;
        Vector3 fromPos = transform.position;
        // Aims at the position LevelMgr returns for five steps less than the target ball's step.
        Vector3 toPos = LevelMgr.Instance.GetPosByStep(m.GetStep() - 5f);
        mMonster.transform.position = fromPos;
        Vector3 srcDir = new Vector3(toPos.x - fromPos.x, toPos.y - fromPos.y, 0);
        srcDir.Normalize();
        // The bird flies at 1000 units per second in the x/y plane.
        mMonster.OnShoot(srcDir * 1000);
        mMonster.IsEnemy = true;
        SoundMgr.Instance.PlaySound("shoot");
    }

    protected void FireMagic(Monster m) {
        ChangeBullet cb = PoolManager.Pools["BulletPool"].Spawn(bulletPrefab.transform, transform.position, Quaternion.identity).GetComponent<ChangeBullet>();
        cb.FireTo(m);
    }

}
