/*
 * Drives one pooled ball that either rolls along a level path or flies after being shot. Its place
 * on the path is a step distance that LevelMgr turns into a world point. AddStep and SetStep move
 * the ball there and face it along the path. Update runs a state machine: FLYING moves by the shot
 * velocity and tests hits, PUSHING slides toward tarPos and then checks chains, and RUNNING
 * advances kind 9 by itself. Each frame ends by matching the clip's direction and speed to the
 * change in step. SetKind swaps the clip and effects, and OnSpawned resets state on pool reuse.
 */
using UnityEngine;
using System.Collections.Generic;

public class Monster : MonoBehaviour {
    float pathStep;
    int myKind;
    int myPathId;
    Vector3 disapearPos = new Vector3(10000, 0, 0);
    public tk2dSpriteAnimator mySpr;
    public tk2dSpriteAnimator buffAnim;
    public tk2dSpriteAnimator effectAnim;
    public tk2dSpriteAnimator tuiQiuAnim;
    public MonsterState myState;
    public bool IsSlowed = false;
    public bool IsEnemy = false;
    public SpecialState Special;

    public ParticleSystem fireBallPar;
    public ParticleSystem elcBallPar;
    public ParticleSystem ringPar;

    //Color change
    public ColorChangeBall colorBall;
    /// <summary>
    /// Color kind rolled when the ball becomes kind 13; ChangeToChange returns it and colorBall
    /// shows it.
    /// </summary>
    public int ChangeKind = 1;
    
    private bool isPar = true;
    /// <summary>
    /// Base clip last started by SetAnim, without the kind prefix, so an unchanged request isn't
    /// replayed.
    /// </summary>
    string curAnim = string.Empty;

    Vector3 flyDir;
    /// <summary>
    /// Path point that PUSHING slides toward; SetStepDelay sets it without moving the ball.
    /// </summary>
    Vector3 tarPos;
    /// <summary>
    /// Step at the end of the previous frame; Update compares it with pathStep to choose roll or
    /// back and the animation speed.
    /// </summary>
    float lastStep;
    float idleTime = 0;

    /// <summary>
    /// Makes SelfDespawn hand the transform to the pool once per spawn; OnSpawned clears it.
    /// </summary>
    bool despawned;
    bool collided;

    /// <summary>
    /// Previous x of a kind-9 ball, used to flip its sprite toward its horizontal travel.
    /// </summary>
    float lastX;
    float lastSpeed;

    /// <summary>
    /// Adds delta to the step (a negative delta moves back), snaps the transform to that path
    /// point, then turns the ball along the path.
    /// </summary>
    public void AddStep(float delta)
    {

        lastStep = pathStep;
        pathStep += delta;
        transform.position = LevelMgr.Instance.GetPosByStep(pathStep, myPathId);
        ChangePosition();
    }

    public int PathId
    {
        get { return myPathId; }
        set { myPathId = value; }
    }

    /// <summary>
    /// Changes the step but leaves the transform in place; the stored point lets PUSHING slide the
    /// ball there and snap on arrival.
    /// </summary>
    public void SetStepDelay(float step)
    {
        pathStep = step;
        tarPos = LevelMgr.Instance.GetPosByStep(pathStep, myPathId);
    }

    public void SetStep(float step)
    {
        lastStep = pathStep;
        pathStep = step;
        transform.position = LevelMgr.Instance.GetPosByStep(pathStep, myPathId);
        ChangePosition();
    }


    /// <summary>
    /// Fraction of the path covered, e.g. step 300 on a 1200-long path gives 0.25.
    /// </summary>
    public float GetPercent()
    {
        return pathStep / LevelMgr.Instance.GetPathLength(myPathId);
    }
    public float GetStep()
    {
        return pathStep;
    }

    public int GetKind()
    {
        return myKind;
    }

    public void SelfDespawn()
    {

        // A repeated call before the next OnSpawned returns here.
        if (despawned)
            return;
        despawned = true;

        PoolManager.Pools["MonsterPool"].Despawn(transform);
    }

    /// <summary>
    /// SPECIAL turns the ball into kind 16 instead of playing a buff clip; any other state plays
    /// the buff clip named after the enum value, e.g. NULL plays "NULL".
    /// </summary>
    public void SetSpecial(SpecialState sp)
    {
        Special = sp;
        if (sp == SpecialState.SPECIAL)
        {
            SetKind(16);
        }
        else
            buffAnim.Play("" + sp);
    }

    public void BreakShield()
    {
        buffAnim.Play("ShieldBreak");
        // When the break clip ends, HandleAnimationEvent unhooks itself and resets the special
        // state to NULL.
        buffAnim.AnimationCompleted = HandleAnimationEvent;
    }
    public void SetEffect(EffectState es)
    {
        effectAnim.Play("" + es);
    }

    /// <summary>
    /// Counts up and restarts at zero whenever the total passes 0.3 seconds.
    /// </summary>
    public void OnIdleTime(float delta)
    {
        idleTime += delta;
        if (idleTime > 0.3f)
        {
            idleTime = 0f;
        }
    }

    /// <summary>
    /// Requires the MOVING state and no "&lt;kind&gt;idle" clip playing, e.g. "3idle" for kind 3.
    /// </summary>
    public bool IsMoving() { return (myState == MonsterState.MOVING) && !mySpr.IsPlaying(myKind + "idle"); }

    public void Dark(bool isDark)
    {
        if (isDark)
        {
            // Halves RGB to dim the sprite while alpha stays 1.
            mySpr.Sprite.color = new Color(0.5f, 0.5f, 0.5f, 1.0f);
        }
        else
            mySpr.Sprite.color = new Color(1, 1, 1, 1.0f);
    }

    /// <summary>
    /// Every request except "back" becomes "roll"; the clip is the kind number plus that name, e.g.
    /// kind 2 going back plays "2back".
    /// </summary>
    public void SetAnim(string anim)
    {
        switch (anim)
        {
            case "idle":
                anim = "roll";
                break;
            case "roll":
                anim = "roll";
                break;
            case "back":
                anim = "back";
                break;
            case "speed":
                anim = "roll";
                break;
            default:
                anim = "roll";
                break;

        }

        if (curAnim != anim)
        {
            // Kinds lacking the clip keep their current animation, and curAnim stays unchanged so
            // a later call tries again.
            if (mySpr.GetClipByName(myKind + anim) != null)
            {
                curAnim = anim;
                mySpr.Play(myKind + anim);
            }
        }
    }

    public void ChangeToColorErase()
    {
        SetKind(10);
    }

    public void ChangeToBomb()
    {
        SetKind(11);
    }

    public void ChangeToFire()
    {
        SetKind(12);
    }

    public void ChangeToElc()
    {
        SetKind(14);
    }

    /// <summary>
    /// Returns the color kind just rolled inside SetKind(13).
    /// </summary>
    public int ChangeToChange()
    {
        SetKind(13);
        return ChangeKind;
    }

    public void ChangeToAny()
    {
        SetKind(15);
    }

    /// <summary>
    /// Clears the fire, electric and color effects so only the new kind's effect shows, and undoes
    /// the sprite offset that kind 0 applies.
    /// </summary>
    public void SetKind(int kind)
    {
        StopAllPar();
        myKind = kind;
        mySpr.transform.localPosition = Vector3.zero;
        if (kind == 12)
        {
            fireBallPar.gameObject.SetActive(true);
        }
        else if (kind == 14)
        {
            elcBallPar.gameObject.SetActive(true);
        }
        else if (kind == 13)
        {
            colorBall.gameObject.SetActive(true);
            // ChangeToColor treats this as one-based and shows its first effect for out-of-range
            // values.
            ChangeKind = UtilAlgorithm.GetRandomKind();
            colorBall.GetComponent<ColorChangeBall>().ChangeToColor(ChangeKind);
        }
        else if(kind == 0)
        {
            // Kind 0 pushes the sprite one unit back in z and shows tuiQiuAnim; other kinds in
            // SetKind don't hide it, but OnSpawned does.
            mySpr.transform.localPosition = Vector3.back;
            tuiQiuAnim.gameObject.SetActive(true);
            tuiQiuAnim.Play();
        }
        else if (kind == 15)
        {
            colorBall.gameObject.SetActive(true);
            // Kind 15 shows the sixth color effect.
            colorBall.GetComponent<ColorChangeBall>().ChangeToColor(6);
        }
        // Plays "<kind>roll" directly, bypassing SetAnim and its curAnim record.
        mySpr.Play(myKind + "roll");
    }

    static Dictionary<string, int> dm;
    /// <summary>
    /// Stores the velocity that FLYING applies each frame, scaled by delta time, and aims the ring
    /// effect along it.
    /// </summary>
    public void OnShoot(Vector3 dir)
    {
        flyDir = dir;
        myState = MonsterState.FLYING;
        Vector3 ea = Quaternion.FromToRotation(Vector3.up, dir).eulerAngles;
        // A reported 180° yaw is rewritten as a 180° roll, so the turn is expressed about z.
        if (ea.y == 180)
        {
            ea.z = 180;
            ea.y = 0;
        }
        ringPar.transform.rotation = Quaternion.identity;
        ringPar.transform.eulerAngles = ea;
        // The negated z angle, converted to radians, makes new particles spawn turned to match the
        // ring.
        ringPar.startRotation = -ringPar.transform.rotation.eulerAngles.z * Mathf.PI / 180f;
    }

    void ChangeState()
    {
        myState = MonsterState.MOVING;
    }

    void HandleAnimationEvent(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip)
    {
        // Unhooking before SetSpecial keeps later buff clips from triggering this reset again.
        buffAnim.AnimationCompleted = null;
        SetSpecial(SpecialState.NULL);
    }

    void StopAllPar()
    {
        fireBallPar.Stop();
        fireBallPar.Clear();
        fireBallPar.gameObject.SetActive(false);
        elcBallPar.Stop();
        elcBallPar.Clear();
        elcBallPar.gameObject.SetActive(false);
        colorBall.gameObject.SetActive(false);
    }

    private void OnSpawned()
    {
        pathStep = 0.01f;
        despawned = false;
        IsSlowed = false;
        IsEnemy = false;
        flyDir = Vector3.zero;
        // Random.Range with ints excludes its upper bound, so a fresh ball gets kind 1, 2 or 3 and
        // starts at step 0.01.
        myKind = Random.Range(1, 4);
        collided = false;
        isPar = true;

        // SetKind plays "<kind>roll" and hides leftover effects before the state and buff are
        // reset.
        SetKind(myKind);
        myState = MonsterState.MOVING;
        SetSpecial(SpecialState.NULL);
        SetEffect(EffectState.NULL);
        tuiQiuAnim.gameObject.SetActive(false);
    }
    public void ChangeToNormal(bool isNormal)
    {
    }

    /// <summary>
    /// Counts as off screen once x or y passes ±2000; z is ignored.
    /// </summary>
    bool OutOfScreen()
    {
        Vector3 pos = transform.position;
        return pos.x > 2000 || pos.x < -2000 || pos.y > 2000 || pos.y < -2000;
    }

    void DisCollide()
    {
        collided = false;
    }
    #region MonoBehaviour functions
    private void ChangePosition()
    {

        // Aims the ball's local right axis at the point three steps ahead, ignoring depth, and
        // uses the same 180° yaw rewrite as OnShoot.
        Vector3 aheadPos = LevelMgr.Instance.GetPosByStep(pathStep + 3, PathId);
        Vector3 dir = aheadPos - transform.position;
        dir.z = 0;

        Vector3 ea = Quaternion.FromToRotation(Vector3.right, dir).eulerAngles;
        if (ea.y == 180)
        {
            ea.z = 180;
            ea.y = 0;
        }
        transform.eulerAngles = ea;
    }
    void Update()
    {
        switch (myState)
        {
            case MonsterState.BACKING:
                {
                    // A backing ball resumes moving once MonsterListMgr reports it has met another
                    // ball.
                    if (MonsterListMgr.Instance.IfBackCollision(this))
                        myState = MonsterState.MOVING;
                    break;
                }
            case MonsterState.FLYING:
                {
                    // Checked before moving, so an off-screen ball despawns without further hit
                    // tests.
                    if (OutOfScreen())
                    {
                        SelfDespawn();
                        break;
                    }
                    transform.Translate(flyDir * UtilAlgorithm.GetDeltaTime());
                    // A hit on the chain hands the ball to PUSHING, which slides it toward tarPos.
                    if (MonsterListMgr.Instance.IfCollision(this))
                    {
                        myState = MonsterState.PUSHING;
                        break;
                    }

                    // Enemy balls skip the boss and bonus checks.
                    if (IsEnemy)
                        break;

                    if (BossMgr.HasBoss && BossMgr.Instance.CheckCollision(transform.position))
                    {
						ExplosionMgr.Instance.MakeBirdExp(transform.position, GetKind());
                        SelfDespawn();
                        break;
                    }


                    // Fire (12) and electric (14) balls pass through bonuses. Normal kinds explode
                    // and despawn; kind 11, if not normal, clears bombs at its position and keeps
                    // flying; other kinds keep flying.
                    if (GetKind() != 12 && GetKind() != 14 && SkillBonusMgr.Instance.IfBonusCollision(this))
                    {

                        if (UtilAlgorithm.IsNormalBird(GetKind()))
                            ExplosionMgr.Instance.MakeBirdExp(transform.position, GetKind());
                        else if (GetKind() == 11)
                        {
                            MonsterListMgr.Instance.ClearBomb(transform.position);
                        }
                        if (UtilAlgorithm.IsNormalBird(GetKind()))
                            SelfDespawn();
                    }
                    break;
                }

            case MonsterState.IDLE:
                {
                    break;
                }
            case MonsterState.MOVING:
                {
                    // Kind 9 starts running when MonsterListMgr reports no near neighbour.
                    if (GetKind() == 9 && !MonsterListMgr.Instance.HasNearMonster(this, true))
                    {
                        myState = MonsterState.RUNNING;
                    }

                    if (GetKind() == 9)
                    {
                        // The 0.1 dead band stops tiny jitters from flipping the sprite; RUNNING
                        // flips on any change.
                        if (transform.position.x > lastX + 0.1f)
                            mySpr.Sprite.FlipX = true;
                        else if (transform.position.x < lastX - 0.1f)
                            mySpr.Sprite.FlipX = false;

                        lastX = transform.position.x;
                    }
                    break;
                }
            case MonsterState.RUNNING:
                {

                    if (GetKind() == 9)
                    {
                        if (transform.position.x > lastX)
                            mySpr.Sprite.FlipX = true;
                        else
                            mySpr.Sprite.FlipX = false;

                        lastX = transform.position.x;
                    }
                    if (!MonsterListMgr.Instance.HasNearMonster(this, true))
                    {
                        // Advances 400 steps per second while play is not paused, frozen or sped
                        // up; otherwise it holds position but stays RUNNING.
                        if (!MonsterListMgr.Instance.Pause && !MonsterListMgr.Instance.IsFrozen() && !MonsterListMgr.Instance.IsSpeedUp)
                            AddStep(UtilAlgorithm.GetDeltaTime() * 400);
                    }
                    else
                        myState = MonsterState.MOVING;

                    break;
                }
            case MonsterState.PUSHING:
                {
                    Vector3 curPos = transform.position;
                    Vector3 pushDir = new Vector3(tarPos.x - curPos.x, tarPos.y - curPos.y, 0);
                    pushDir.Normalize();
                    // Moves 300 units per second in the xy plane, with the direction renormalized
                    // each frame.
                    transform.Translate(pushDir * 300 * UtilAlgorithm.GetDeltaTime());
                    // Arrives within 10 units (squared distance below 100), then snaps exactly to
                    // tarPos before checking chains.
                    if (Vector3.SqrMagnitude(transform.position - tarPos) < 100f)
                    {
                        myState = MonsterState.MOVING;
                        transform.position = tarPos;

                        MonsterListMgr.Instance.CheckChains(this);
                    }
                    break;
                }

        }


        // Anything not below -5 steps per second counts as forward, e.g. a drop of 0.05 in a 0.02
        // s frame (-2.5/s) still rolls.
        if (pathStep - lastStep >= -5 * Time.deltaTime)
        {
            SetAnim("roll");
            // Clip fps is a fifth of the step speed, capped at 1000, e.g. 100 steps in 0.5 s gives
            // 200/s and so 40 fps.
            float speed = (pathStep - lastStep) / Time.deltaTime * 0.2f;
            mySpr.Play(mySpr.CurrentClip, 0, speed < 1000f ? speed : 1000f);
            // A step that didn't change freezes the clip on its current frame.
            if (speed == 0)
                mySpr.Pause();
            else
                mySpr.Resume();
        }
        else
        {
            SetAnim("back");
            float speed = (lastStep - pathStep) / Time.deltaTime * 0.2f;
            mySpr.Play(mySpr.CurrentClip, 0, speed < 1000f ? speed : 1000f);
            if (speed == 0)
                mySpr.Pause();
            else
                mySpr.Resume();
        }
        // Saving the step here limits the next comparison to that frame's movement, including
        // outside AddStep or SetStep calls.
        lastStep = pathStep;
    }
    #endregion   
}
