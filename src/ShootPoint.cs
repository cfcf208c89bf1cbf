/*
 * Drives the player's cannon. It holds a current and a next ball, aims at touches and drags, fires
 * the current ball, promotes the next one and tracks a skill gauge. OnFingerDown swaps the balls
 * or moves the shooter to another cannon base. OnFingerUp runs the tutorial checks, then fires a
 * shot that is limited in rate. buttonPressed, set on finger down, keeps the matching finger up
 * from also firing. During a ring run shots are counted; after five, the code waits for attracted
 * balls to settle and then broadcasts a path change.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShootPoint : SingletonDestroyable<ShootPoint>
{
    public Monster monsterPrefab;
	public tk2dSpriteAnimator cannon;
    public Transform firePoint;
    public Transform nextPoint;

	public FireBullet bulletPerfab;
    public ParticleSystem mySkillPar;

    private Monster nowMonster;
    private Monster nextMonster;

    /// <summary>
    /// Set by button-style touches so the next OnFingerUp does not fire; cleared at the end of
    /// OnFingerUp's shot path, or by CancelButtonPress.
    /// </summary>
    private bool buttonPressed = false;

    /// <summary>
    /// Shots fired in the current ring run; at 5, further shots are refused until ClearRingShoot
    /// resets it one second later.
    /// </summary>
    private int ringShoot = 0;

    private Vector3 cannonOriPos;

    public GameObject lockObj;
    /// <summary>
    /// Time of the last shot, used to keep shots at least 0.2 s apart.
    /// </summary>
    private float lastShootTime = 0f;
    /// <summary>
    /// True for three seconds after a boss hit; CanShoot refuses to fire while it is set.
    /// </summary>
    private bool isFrozenByBoss = false;

    private GameObject curCannonBase;

    public static ShootPoint Instance
    {
        get { return mInstance; }
        set { mInstance = value; }
    }

    public int GetNowKind() { return nowMonster.GetKind(); }

    /// <summary>
    /// Gives both balls the same kind.
    /// </summary>
    public void SetNowKind(int kind) { nowMonster.SetKind(kind); nextMonster.SetKind(kind); }

    public void SetNextKind(int kind) { nextMonster.SetKind(kind); }

    #region skill

    private bool canSkill = false;
    
    private Skill mySkill = Skill.FIRE;

    /// <summary>
    /// Gauge size for one charge; the 200 here is replaced by 300 in Start. Progress can hold up to
    /// three charges.
    /// </summary>
    private float maxSkillProg = 200;
    private float curSkillProg = 0;

    public void OnButtonPressed() { buttonPressed = true; }

    public void CancelButtonPress() { buttonPressed = false; }
    

    /// <summary>
    /// Needs at least one full charge, no special tutorial running, and a normal bird as the
    /// current ball.
    /// </summary>
    public bool CanSkill() { return curSkillProg >= maxSkillProg && !SpecialTutorial.IsSpecialTutorial && UtilAlgorithm.IsNormalBird(nowMonster.GetKind()); }
    public void AddSkillProg(float prog)
    {
        curSkillProg += prog;
        // Clamped at three charges. The UI gets the gauge as a ratio, so 450 of 300 shows as 1.5.
        if (curSkillProg > maxSkillProg * 3)
            curSkillProg = maxSkillProg * 3;
        InGameUI.Instance.UpdateSkillProg(curSkillProg/maxSkillProg);
    }

    public void CastMySkill()
    {
        // Spends one charge: 450 - 300 leaves 150, shown as 0.5.
        curSkillProg -= maxSkillProg;
        InGameUI.Instance.UpdateSkillProg(curSkillProg / maxSkillProg);

        InGameUI.Instance.UseSkillTutorial();
        SkillBonusMgr.Instance.CastSkill(mySkill, transform.position, 1);
        mySkillPar.Play();
    }

    #endregion

    private bool InArea(Vector2 pos)
    {
        return pos.y>Screen.height * 0.2f && pos.y < Screen.height * 0.9f;
    }

    public void OnFingerDown(FingerEvent e)
    {
        // Touches are ignored while a talking panel shows, during the special tutorial or a ring
        // run, and while timeScale is 0.
        if (!TalkingPanel.IsShowing && !SpecialTutorial.IsSpecialTutorial && GameStateController.Instance.GetGameState() != GameState.RINGRUN)
        {
            if (Time.timeScale == 0) return;
            // A tap on the cannon swaps the balls only when the current one is a normal bird, but
            // it marks the press either way so the release does not shoot.
            if (e.Selection != null
                && e.Selection.name == "cannon")
            {
                OnButtonPressed();
                if(UtilAlgorithm.IsNormalBird(nowMonster.GetKind()))
                    OnChangeMonster();

                // In the tutorial level, a cannon tap before step 10 advances the tutorial.
                if (LevelMgr.Instance.IsTutorialLevel() && TutorialMgr.Step < 10)
                {
                    Messenger.Broadcast("StepAdd");
                }
            }

            // A tap on a different cannon base moves the shooter there, offset by Vector3.back (z
            // minus 1), and snaps both balls to their new points.
            if (e.Selection != null && e.Selection.name == "CannonBase" && e.Selection!=curCannonBase)
            {
                OnButtonPressed();
                curCannonBase = e.Selection;
                gameObject.transform.position = curCannonBase.transform.position + Vector3.back;
                SetMonsterPosition();
            }
        }
    }

    /// <summary>
    /// Swaps current and next, then puts each at its point with its scale.
    /// </summary>
    private void OnChangeMonster()
    {
        SoundMgr.Instance.PlaySound("changeBall");
        Monster current = nowMonster;
        nowMonster = nextMonster;
        nextMonster = current;
        SetMonsterPosition();
    }

    public void OnFingerUp(FingerEvent e)
    {
        // While a talking panel shows, a release only advances the dialogue, and the special
        // tutorial step when that runs, and never shoots.
        if (TalkingPanel.IsShowing)
        {
            Messenger.Broadcast("FingerMessage");
            if (SpecialTutorial.IsSpecialTutorial)
                Messenger.Broadcast("SpecialStepExc");
            return;
        }
        else if (SpecialReminder.IsShowing)
        {
            Messenger.Broadcast("SpecialReminderDone");
            return;
        }

        
        // In the special tutorial, steps above 6 block shooting. Before that, a shot goes ahead
        // only if it is aimed within 10 degrees of a fixed target.
        if (SpecialTutorial.IsSpecialTutorial)
        {
            if (SpecialTutorial.Step > 6) return;

            // Converts pixels to world units as offset from screen centre times CameraHeight * 2 /
            // Screen.height; with CameraHeight 568 on a screen 1136 pixels high, one pixel is one
            // unit.
            Vector3 touchPos = e.Position - new Vector2(Screen.width / 2f, Screen.height / 2f);
            touchPos *= BackgroundHeightAdaption.CameraHeight * 2 / Screen.height;
            Vector3 tarPos;
            // Step 4 aims at entry 4's path position; other steps aim at the path position 25
            // steps before entry 10's.
            if (SpecialTutorial.Step != 4)
            {
                tarPos = new Vector3(LevelMgr.Instance.GetPosByStep(MonsterListMgr.Instance.GetMyList()[10].GetStep()-25, 0).x, LevelMgr.Instance.GetPosByStep(MonsterListMgr.Instance.GetMyList()[10].GetStep() - 25, 0).y);
            }
            else
            {
                tarPos = new Vector3(LevelMgr.Instance.GetPosByStep(MonsterListMgr.Instance.GetMyList()[4].GetStep(), 0).x, LevelMgr.Instance.GetPosByStep(MonsterListMgr.Instance.GetMyList()[4].GetStep(), 0).y);
            }
            tarPos.z = 0;

            Vector3 tarDir = touchPos - Instance.transform.position;
            Vector3 shouldDir = tarPos - Instance.transform.position;
            tarDir.Normalize();
            shouldDir.Normalize();

            if (Vector3.Angle(tarDir, shouldDir) < 10)
            {
                Messenger.Broadcast("SpecialStepExc");
            }
            else
            {
                // A miss cancels the press and returns without shooting.
                Instance.CancelButtonPress();
                return;
            }
            
        }

        if (Time.timeScale == 0) return;
        if (ringShoot >= 5) return;

        // Fires only when no button press is pending, CanShoot allows it, and more than 0.2 s have
        // passed since the last shot.
        if (!buttonPressed && CanShoot() && Time.time-lastShootTime > 0.2f)
        {
            lastShootTime = Time.time;
            Vector3 dir = RotateToPos(e.Position);

			cannon.Play(Player.Instance.CurCannonId + "fire");

            // The completion callback puts the cannon back on its idle clip once the fire clip
            // ends.
            cannon.AnimationCompleted = HandleAnimationEvent;
            ShootMonster(dir);
            // In the tutorial level, any shot outside step 10 unfreezes the monster list and
            // advances a step.
            if (LevelMgr.Instance.IsTutorialLevel() && TutorialMgr.Step != 10)
            {
                MonsterListMgr.Instance.DisFrozen();
                Messenger.Broadcast("StepAdd");
            }
        }
        buttonPressed = false;
    }

	private void HandleAnimationEvent(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip)
	{
		// Unhooked first so that later clips on this animator do not trigger it again.
		cannon.AnimationCompleted = null;
		cannon.Play(Player.Instance.CurCannonId + "idle");
	}

    public void OnDrag(DragGesture gesture)
    {
        if (Time.timeScale == 0) return;

        if (gesture.Phase == ContinuousGesturePhase.Updated)
        {
            RotateToPos(gesture.Position);
        }
    }

    /// <summary>
    /// Uses the same pixel-to-world conversion as the tutorial check, measured from the shooter's
    /// position. It turns the cannon's up axis toward the touch and returns the unit direction, so
    /// the shot follows the aim.
    /// </summary>
    public Vector3 RotateToPos(Vector2 tarPos)
    {
        Vector3 curPos = transform.position;// 相对原点的坐标
        Vector2 pos2d = tarPos - new Vector2(Screen.width / 2f, Screen.height / 2f);

        float worldPerPixel = BackgroundHeightAdaption.CameraHeight * 2 / Screen.height;
        pos2d *= worldPerPixel;

        Vector3 dir = new Vector3(pos2d.x - curPos.x, pos2d.y - curPos.y, 0);
        dir.Normalize();
        cannon.transform.rotation = Quaternion.FromToRotation(Vector3.up, dir);

        SetMonsterPosition();
        return dir;
    }

    private void ShootMonster(Vector3 dir)
    {
        SoundMgr.Instance.PlaySound("shoot");
        if (nowMonster.GetKind() == 12)
            SoundMgr.Instance.PlaySound("fire");
        else if (nowMonster.GetKind() == 14)
            SoundMgr.Instance.PlaySound("flash");
     
        // The ball is launched with the aim direction scaled to speed 1200.
        nowMonster.OnShoot(dir*1200);

        // If no balls are being attracted at launch, the combo resets. RingShoot and CreateNew
        // then run after every shot.
        if (MonsterListMgr.Instance.AttractCount() < 1)
            ScoreMgr.Instance.ResetCombo();
        RingShoot();
        CreateNew();
    }

    /// <summary>
    /// Outside a ring run the counter goes back to 0, so the next ring run counts from zero.
    /// </summary>
    private void RingShoot()
    {
        if (GameStateController.Instance.GetGameState() == GameState.RINGRUN)
        {
            InGameUI.Instance.AddBallShowerIndex();
            ringShoot++;
            // On the fifth shot, shooting unlocks after 1 s and polling for the path change starts
            // after 0.5 s.
            if (ringShoot >= 5)
            {
                Invoke("ClearRingShoot", 1f);
                Invoke("CheckChange",0.5f);
            }
        }
        else
        {
            ringShoot = 0;
        }
    }

    private void ClearRingShoot() { ringShoot = 0; }

    /// <summary>
    /// Polls every 0.3 s until no balls are being attracted. It then plays ExplosionMgr's PlayNice
    /// effect and, 0.6 s later, broadcasts PathChange with false.
    /// </summary>
    private void CheckChange()
    {
        if (MonsterListMgr.Instance.AttractCount() < 1)
        {
            ExplosionMgr.Instance.PlayNice();
            Invoke("ChangePath", 0.6f);
        }
        else
        {
            Invoke("CheckChange", 0.3f);
        }
    }

    private void ChangePath()
    {
        Messenger<bool>.Broadcast("PathChange", false);
    }

    public void OnColorErase()         { nowMonster.ChangeToColorErase(); }
    
    public void OnBomb()               { nowMonster.ChangeToBomb();       }

    public void OnFireBlast()
    {
        SoundMgr.Instance.PlaySound("fire");
        ExplosionMgr.Instance.MakeFireBombPar();
        Invoke("FireBlast", 0.5f);
    }

    private void FireBlast()
    {
        SoundMgr.Instance.PlaySound("bomb");
        // Spawns 12 bullets in 15-degree steps, clockwise from straight up: i = 0 gives (0, 1), i
        // = 6 gives (1, 0), and i = 11 lands at 165 degrees, so the fan covers the right half.
        for (int i = 0; i < 12; i++)
        {
            Transform bullet = PoolManager.Pools["BulletPool"].Spawn(bulletPerfab.transform, transform.position, Quaternion.identity);
            Vector3 dir = new Vector3(Mathf.Sin(i * 15 / 180f * Mathf.PI), Mathf.Cos(i * 15 / 180f * Mathf.PI),0);
            dir.Normalize();
            bullet.GetComponent<FireBullet>().SetUp(1000, dir);
        }
    }

    public void OnFire()               { nowMonster.ChangeToFire();       }

    public void OnElc()                { nowMonster.ChangeToElc();        }

    public void OnAny()                { nowMonster.ChangeToAny();        }

    /// <summary>
    /// The kind returned by the current ball's ChangeToChange is copied to the next ball.
    /// </summary>
    public void OnChange()             { nextMonster.SetKind(nowMonster.ChangeToChange());       }

    public void ShootedByBoss()
    {
        isFrozenByBoss = true;

        lockObj.SetActive(true);

        // Repeated hits restart the three-second timer instead of stacking.
        CancelInvoke("DisFrozenFromBoss");
        Invoke("DisFrozenFromBoss", 3);
    }

    private void DisFrozenFromBoss()
    {
        isFrozenByBoss = false;
        lockObj.SetActive(false);
    }

    private bool CanShoot()
    {
        bool canShoot = true;
        // Firing is blocked by any one of these: the list adjusting, the list paused, or a boss
        // freeze.
        if (MonsterListMgr.Instance.IsAjusting() || MonsterListMgr.Instance.Pause || isFrozenByBoss)
        {
            canShoot = false;
        }
        return canShoot;
    }

    private void SetMonsterPosition()
    {
        if (nowMonster != null)
        {
            nowMonster.transform.position = firePoint.position;
            nowMonster.transform.localScale = Vector3.one;
        }
        if (nextMonster != null)
        {
            nextMonster.transform.position = nextPoint.position;
            nextMonster.transform.localScale = Vector3.one * 0.4f;
        }
    }

    /// <summary>
    /// Moves next to current and makes a new next ball. In a ring run it comes from the special
    /// wave creator; otherwise it is a pooled monster given a random kind from the shootable list.
    /// Random.Range with ints excludes the maximum, so every index is valid, but an empty list
    /// would make the indexing throw.
    /// </summary>
    private void CreateNew()
    {
        nowMonster = nextMonster;
        if (GameStateController.Instance.GetGameState() == GameState.RINGRUN)
        {
            nextMonster = MonsterCreator.Instance.GetSpecialWaveFireMonster();
        }
        else
        {
            nextMonster = PoolManager.Pools["MonsterPool"].Spawn(monsterPrefab.transform).GetComponent<Monster>();
            List<int> tempList = MonsterListMgr.Instance.GetShootableMonster();
            nextMonster.SetKind(tempList[Random.Range(0, tempList.Count)]);
            // The promoted ball gets a new kind if its kind is no longer shootable.
            if (nowMonster != null && !tempList.Contains(nowMonster.GetKind()))
                nowMonster.SetKind(tempList[Random.Range(0, tempList.Count)]);
        }
        // Resets the new next ball to a plain, idle ball.
        nextMonster.SetSpecial(SpecialState.NULL);
        nextMonster.myState = MonsterState.IDLE;
        nextMonster.ChangeToNormal(false);
        SetMonsterPosition();
    }

    /// <summary>
    /// Despawns both balls, then calls CreateNew twice: the first call's new next ball becomes
    /// current on the second call, which leaves two fresh balls.
    /// </summary>
    public void RefreshMonster()
    {
        if (nowMonster != null)
        {
            nowMonster.SelfDespawn();
        }
        if (nextMonster != null)
        {
            nextMonster.SelfDespawn();
        }
        CreateNew();
        CreateNew();
    }

    // Use this for initialization
    void Start ()
	{
	    RefreshMonster();

        SoundMgr.Instance.LoadSound("shoot");
        SoundMgr.Instance.LoadSound("fire");
        SoundMgr.Instance.LoadSound("changeBall");
        SoundMgr.Instance.LoadSound("bomb");

        curSkillProg = 0;
        // The gauge needs 300 per charge from here on.
        maxSkillProg = 300;

        ringShoot = 0;

        // Picks the first skill the current cannon level lists, in this fixed order; ERASE2 is the
        // fallback.
        if (Player.Instance.GetCurCannonLevelInfo().GetSkillValueDic().ContainsKey((int)Skill.FIRE))
        {
            mySkill = Skill.FIRE;
        }
        else if (Player.Instance.GetCurCannonLevelInfo().GetSkillValueDic().ContainsKey((int)Skill.ERASE2))
        {
            mySkill = Skill.ERASE2;   //普通消除    
        }
        else if (Player.Instance.GetCurCannonLevelInfo().GetSkillValueDic().ContainsKey((int)Skill.FROZEN))
        {
            mySkill = Skill.FROZEN;
        }
        else if (Player.Instance.GetCurCannonLevelInfo().GetSkillValueDic().ContainsKey((int)Skill.COLORERASE))
        {
            mySkill = Skill.COLORERASE;
        }
        else if (Player.Instance.GetCurCannonLevelInfo().GetSkillValueDic().ContainsKey((int)Skill.COLORCHANGE))
        {
            mySkill = Skill.COLORCHANGE;
        }
        else if (Player.Instance.GetCurCannonLevelInfo().GetSkillValueDic().ContainsKey((int)Skill.REPLACEBALL))
        {
            mySkill = Skill.REPLACEBALL;
        }
        else
        {
            mySkill = Skill.ERASE2;   
        }

        lockObj.SetActive(false);
        Debug.Log("myskill:"+mySkill.ToString());
        InGameUI.Instance.SetSkill(mySkill);
        InGameUI.Instance.UpdateSkillProg(curSkillProg/maxSkillProg);

		// Animation clips are named by the current cannon id plus "idle" or "fire".
		cannon.Play(Player.Instance.CurCannonId + "idle");

        cannonOriPos = cannon.transform.position;
	}
	
}
