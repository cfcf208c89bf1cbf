/*
 * Shared base for bosses: health pips, a stun state, a fire cooldown, scoring on death and a
 * shrinking death animation. Subclasses call SetUp to reset pooled state, override FireProc to
 * shoot and override OnBombed to take damage. Update calls FireProc whenever cdTime has elapsed.
 * Dead awards score and effects, and DeadEnd runs two seconds later to record the kill and hand
 * the boss back to BossMgr.
 */
using UnityEngine;
public class InGameBoss : MonoBehaviour {

    public tk2dSpriteAnimator mySpr;
    public Monster monsterPrefab;
    /// <summary>
    /// Needs at least five slots, since SetHealthPos touches indices up to 4.
    /// </summary>
    public tk2dSpriteAnimator[] healthSprs;
    public GameObject yunObj;
    protected float searchRangeSqr = 300*300;
    /// <summary>
    /// Time of the last shot, or of SetUp; the cooldown is measured from it.
    /// </summary>
    protected float startTime;
    protected int maxHealth = 3;
    protected int health;
    protected int fireCount;
    protected float cdTime = 5f;
    protected float speed = 300f;
    protected float scale = 1f;
    protected float driftStep = 1f;
    protected bool isDead;
    /// <summary>
    /// False while stunned after a hit, which also pauses firing.
    /// </summary>
    protected bool canHurt;
    protected BOSSTYPE myBossType;
    protected FIRETYPE myFireType;
    protected Monster mMonster;
	// Use this for initialization
    void OnSpawned() {


    }
    /// <summary>
    /// Resets every field a pooled instance might carry over from its last life, so it must run
    /// after each spawn.
    /// </summary>
    protected virtual void SetUp(float _scale,int _maxHealth){
        startTime = Time.time;
        isDead = false;
        canHurt = true;
        yunObj.SetActive(false);
        mySpr.Play("bidle");
        scale = _scale;
        driftStep = 1f;
        maxHealth = _maxHealth;
        health = maxHealth;
        SetHealthPos();
        UpdateHealthSpr();
        transform.localScale = Vector3.one*_scale;
        transform.rotation = Quaternion.identity;
	}
    /// <summary>
    /// Pip 0's active state also decides whether UpdateHealthSpr does anything.
    /// </summary>
    protected void HideHealth(bool _hide) {
        for (int i = 0; i < maxHealth; i++) {
            healthSprs[i].gameObject.SetActive(!_hide);
        }
    }

    protected void SetHealthPos() {
        // Centres the pips, 42.5 units apart, around pip 0's current position. With maxHealth 3
        // the start is 42.5 to the right, giving offsets +42.5, 0 and -42.5.
        Vector3 startPos = healthSprs[0].transform.localPosition + 21.25f * (maxHealth - 1) * Vector3.right;
        for (int i = 0; i < maxHealth; i++) {
            healthSprs[i].gameObject.SetActive(true);
            healthSprs[i].transform.localPosition = startPos + Vector3.left * 42.5f * i;
        }
        for (int i = maxHealth; i < 5; i++) {
            healthSprs[i].gameObject.SetActive(false);
        }
    
    }

    /// <summary>
    /// Guarded so repeated calls, as when TweenBoss kills both twins, score only once.
    /// </summary>
    protected void Dead() {
        if (isDead) {
            return;
        }
        isDead = true;
        CancelInvoke("StartMove");
        try
        {
            iTween.StopByName(this.gameObject.name);
        }
        catch { }
        // Score is 20000 × wave index × (SCOREPOWER skill add + 1) × (1 + SCOREPOWER buff). Wave 2
        // with no bonuses gives 40000.
        int point = (int)(20000 * MonsterCreator.Instance.GetWaveIndex() * (Player.Instance.GetSkillAdd(Skill.SCOREPOWER) + 1) * (1 + PlayerTool.GetBuffDelta(Skill.SCOREPOWER)));
        Debug.Log("bossscore>>" + point);
        ScoreMgr.Instance.AddScore(point);
        ScoreMgr.Instance.ShowScoreAt(transform.position, point);
        ExplosionMgr.Instance.MakeTimeAddPar(transform.position, 20f, false);
        ExplosionMgr.Instance.MakeCoins(transform.position, 13);
        // The boss stays spawned for two seconds while Update plays the death animation.
        Invoke("DeadEnd", 2f);
    }

    protected void UpdateHealthSpr() {
        if (!healthSprs[0].gameObject.activeSelf) {
            return;
        }
        for (int i = 0; i < maxHealth; i++) {
            if (i < health) {
                healthSprs[i].Play("on");
            } else {
                healthSprs[i].Play("off");
            }
        }
    }

    protected void DeadEnd()
    {
        ScoreMgr.Instance.RecordTask(TaskEnum.boss_num, 1);
        BossMgr.Instance.DespawnBoss(this);
        if (LevelMgr.Instance.IsNormalLevel()) {
            Messenger.Broadcast("BossDead");
        }
    }

    public void OnCollision() {
    }
    public virtual void OnBombed() {
        return;
    }

    public void HandleAnimationEvent(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip)
    {
        // One-shot: the handler unhooks itself, so only the fire clip returns the sprite to idle.
        mySpr.AnimationCompleted = null;
        mySpr.Play("bidle");
    }

    protected void PreFire() {
        SoundMgr.Instance.PlaySound("shoot");
        mySpr.Play("bfire");
        mySpr.AnimationCompleted = new System.Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip>(HandleAnimationEvent);
    }

    protected virtual void FireProc() {

    }
    
    void Update () {

        if (Time.time - startTime > cdTime && !isDead && canHurt)
        {
            if (!MonsterListMgr.Instance.IsPushingBall())
            {
                startTime = Time.time;
                FireProc();
            }
            else { //马上发射
                // While a ball is being pushed, the shot is postponed. Backdating startTime leaves
                // cdTime - 1 seconds elapsed, so the check passes again one second later.
                startTime = Time.time - cdTime + 1f;
            }
        }

        if (isDead && scale > 0)
        {
            // Shrinks by 0.012 per frame (about 84 frames from scale 1) while spinning and
            // drifting up and left at an accelerating rate.
            scale -= 0.012f;
            driftStep += 0.15f;
            transform.position = new Vector3(transform.position.x - driftStep,transform.position.y + driftStep* 2,0);
            transform.localScale = new Vector3(scale, scale, scale);
            transform.Rotate(new Vector3(0, 0, 10f));
        }
        // Test-mode shortcut that kills the boss on the D key.
        if (Input.GetKeyDown("d") && Player.Instance.testMode) {
            Dead();
        }
	}

}
