/*
 * Switches the ball track between normal play and a bonus ring round when a "PathChange" message
 * arrives. PathChange checks the game state and wave, plays the change effect and calls Change 0.7
 * s later. Change picks a track and swaps the monster list to or from the special list. On leaving
 * a bonus round it may freeze the list and spawn a boss three seconds later through CreateBoss.
 */
using UnityEngine;
using System.Collections.Generic;

public class PathChanger : MonoBehaviour
{
    public tk2dSpriteAnimator pathAnim;
    public ParticleSystem changePathPar;
    public ParticleSystem reminderPar;
    public tk2dSprite bgSpr;

    /// <summary>
    /// Wave index at which the last bonus round began; Start sets it to 0, so wave 0 never starts
    /// one.
    /// </summary>
    int lastWave = 0;
    bool isRing = false;
    List<Monster> specialList = new List<Monster>();
    List<Monster> savedMyList = new List<Monster>();

    /// <summary>
    /// Indices (0 to 2) of the last two normal tracks, which Change uses to avoid repeating a track
    /// too soon.
    /// </summary>
    int lastRandomNumber = 0; int lastlastRandomNumber = 0;
    int randomNumber = 0;
    /// <summary>
    /// Set once track 1 or track 2 has been shown; when both are set, Change only forbids repeating
    /// the last track.
    /// </summary>
    bool pathChoose2 = false;
    bool pathChoose3 = false;

	// Use this for initialization
	void Start ()
    {
        Messenger<bool>.AddListener("PathChange", PathChange);
        if (LevelMgr.Instance.IsEndlessLevel())
        {
            pathAnim.Play("-1");
        }
        LevelMgr.Instance.SetIsRing(false, 0);
        lastWave = 0;
        bgSpr.gameObject.SetActive(false);
	}

    void OnDestroy()
    {
        Messenger<bool>.RemoveListener("PathChange", PathChange);
    }

    void ReadSpecialList()
    {
        if (SpecialTutorial.IsSpecialTutorial)
        {
            specialList = MonsterCreator.Instance.GetSpecialList(2);
        }
        else
        {
            specialList = MonsterCreator.Instance.GetSpecialList(-1);
        }
    }

    void PathChange(bool _isRing)
    {
        // A request that matches the current state is dropped: a ring request during RINGRUN or a
        // normal request during RUN.
        if ((GameStateController.Instance.GetGameState() == GameState.RINGRUN && _isRing)
            || (GameStateController.Instance.GetGameState() == GameState.RUN && !_isRing))
        {
            return;
        }

        isRing = _isRing;
        if (isRing)
        {
            // At most one bonus round per wave. The state switches to RINGRUN right away, while
            // the track itself changes in Change after the effect.
            if (lastWave == MonsterCreator.Instance.GetWaveIndex())
            {
                return;
            }
            GameStateController.Instance.ChangeToState(GameState.RINGRUN);
        }

        changePathPar.Play();
        Invoke("Change", 0.7f);
    }

    void Change()
    {
        // Draws 0 to 2 until the value differs from the last track and, unless tracks 1 and 2 have
        // both been seen, also from the one before. Example: last 1, lastlast 0 and track 2 unseen
        // leaves only 2. The 10000 cap bounds the loop; if it is reached, the last draw is kept.
        for (int i = 0; i < 10000; i++)
        {
            randomNumber = Random.Range(0, 3);

            if (randomNumber != lastRandomNumber)
            {
                if (randomNumber != lastlastRandomNumber || (pathChoose2 && pathChoose3))
                {
                    break;
                }
            }
        }

        // The drawn number is passed even for a bonus round, but only normal rounds record it in
        // lastRandomNumber.
        LevelMgr.Instance.SetIsRing(isRing, randomNumber);
        if (isRing)
        {
            bgSpr.gameObject.SetActive(true);
            lastWave = MonsterCreator.Instance.GetWaveIndex();
            // The special list replaces the player's list, after bonuses are cleared and
            // ShootPoint is refreshed.
            ReadSpecialList();
            savedMyList.Clear();
            savedMyList.AddRange(MonsterListMgr.Instance.GetMyList());
            ShootPoint.Instance.RefreshMonster();
            SkillBonusMgr.Instance.ClearAllBonus();
            MonsterListMgr.Instance.ChangeMyList(specialList);
            pathAnim.Play("-2");

            // No reminder is shown during the special tutorial or while a talk panel is showing.
            if (!SpecialTutorial.IsSpecialTutorial && !TalkingPanel.IsShowing)
            {
                Messenger<string>.Broadcast("SpecialReminder", "d");
            }
        }
        else
        {
            bgSpr.gameObject.SetActive(false);
            GameStateController.Instance.ChangeToState(GameState.RUN);
            InGameUI.Instance.OnDisBallShower();

            if (randomNumber == 0)
            {
                lastlastRandomNumber = lastRandomNumber;
                pathAnim.Play("-1");
                lastRandomNumber = 0;
            }
            if (randomNumber == 1)
            {
                lastlastRandomNumber = lastRandomNumber;
                pathAnim.Play("2");
                lastRandomNumber = 1;
                pathChoose2 = true;
            }
            if (randomNumber == 2)
            {
                lastlastRandomNumber = lastRandomNumber;
                pathAnim.Play("3");
                lastRandomNumber = 2;
                pathChoose3 = true;
            }

            // Special monsters are despawned before specialList is cleared and the list is swapped
            // back.
            for (int i = 0; i < specialList.Count; i++)
            {
                specialList[i].SelfDespawn();
            }
            
            // Random.Range with ints excludes 4, so this is a 1 in 4 chance. The list stays frozen
            // until CreateBoss unfreezes it three seconds later.
            if (Random.Range(0, 4) < 1)
            {
                Messenger.Broadcast("ShowBossReminder");
                MonsterListMgr.Instance.OnFrozenByTutorial();
                Invoke("CreateBoss", 3.0f);
            }

            specialList.Clear();
            MonsterListMgr.Instance.ChangeMyList(savedMyList);
            savedMyList.Clear();
        }
    }

    /// <summary>
    /// Spawns the boss 800 units up, then releases the freeze that was set when the boss was
    /// announced.
    /// </summary>
    void CreateBoss()
    {
        BossMgr.Instance.CreateBossAt(Vector3.up * 800f, BOSSTYPE.MOVING, FIRETYPE.NORMAL, 5.0f, 1, 1f, false, 3);
        MonsterListMgr.Instance.DisFrozen();
    }
}
