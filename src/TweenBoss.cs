/*
 * Twin bosses that take turns being vulnerable. Each twin gets an id from the static totalNum, and
 * only the twin whose id equals the static canHurtId can be hurt. Each accepted hit passes the
 * turn on and refreshes both twins' invulnerability animation. The twins die together once both
 * are at zero health.
 */
using UnityEngine;

public class TweenBoss : NormalBoss {
    private TweenBoss tweenBoss;
    /// <summary>
    /// Shared by all instances and reset by BossMgr before a pair is spawned.
    /// </summary>
    public static int totalNum;
    private int tweenId;
    public static int canHurtId = 0;
    public tk2dSpriteAnimator wudiAnim;
    public void SetTweenBoss(TweenBoss _tween) {
        tweenBoss = _tween;
    }

    public override void SetUp(BOSSTYPE bossType, FIRETYPE fireType, float _cdTime, int _fireCount, float _scale, bool hideHealth, int _maxHealth)
    {
        base.SetUp(_scale, _maxHealth);
        myBossType = bossType;
        myFireType = fireType;
        cdTime = _cdTime;
        fireCount = _fireCount;
        HideHealth(hideHealth);
        switch (bossType)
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

        // The first twin set up gets id 0 and the second gets 1, so with canHurtId at 0 the first
        // twin starts vulnerable.
        tweenId = totalNum++;
        SetWuDiAnim();
        Debug.Log("tweenId:>>" + tweenId);
    }

    /// <summary>
    /// Shows the invulnerability animation on every twin except the one whose turn it is.
    /// </summary>
    public void SetWuDiAnim() {
        if (tweenId != canHurtId)
        {
            wudiAnim.gameObject.SetActive(true);
        }
        else {
            wudiAnim.gameObject.SetActive(false);
        }
    }


    public override void OnBombed()
    {
        if (isDead || !canHurt)
        {
            return;
        }
        Debug.Log("canHurtId!!!!!<<<><><><><>" + canHurtId);
        Debug.Log("tweenId:>>" + tweenId);
        if (canHurtId != tweenId) {
            return;
        }
        canHurtId++;
        // With two twins, a hit on id 0 moves the turn to 1, and a hit on id 1 moves it back to 0.
        canHurtId %= totalNum;
        tweenBoss.SetWuDiAnim();
        SetWuDiAnim();
        CancelInvoke("StartMove");
        CancelInvoke("StartFlash");
        health--;
        // Clamped because a twin already at zero still takes its turns while its partner lives.
        if(health<0){
            health = 0;
        }

        UpdateHealthSpr();
        // Neither twin dies until both are at zero, so a twin at zero is still stunned on each hit
        // like a live one.
        if (health <= 0 && tweenBoss.health <= 0)
        {
            tweenBoss.Dead();
            Dead();
        }
        else
        {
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

}
