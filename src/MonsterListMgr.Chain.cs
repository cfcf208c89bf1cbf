/*
 * Keeps the ordered chain of monsters in myList, where index 0 holds the highest step and steps
 * fall as the index rises. IfCollision places a shot monster into the chain or runs its special
 * effect. CheckChains gathers a run of matching kinds, and ClearAndCheck removes that run through
 * OnRemoved. CheckAttract and CheckAttractAll then mark groups to pull back across the gaps left
 * behind, and IfBackCollision reacts when a pulled group reaches its neighbour, which can start
 * another clear. Every clearing entry point reuses the shared clearList, the attracting and
 * backing lists and the named speed controllers, and timed sequences repeat through Unity's Invoke
 * by method name.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public partial class MonsterListMgr:Singleton<MonsterListMgr> {
	/// <summary>
	/// Returns the index just past endMonster, or 0 when endMonster is null or no longer in myList;
	/// for example, endMonster at index 4 gives 5.
	/// </summary>
	private int endOfList0{
		get{
			if(endMonster != null && myList.Contains(endMonster))
			{
				return myList.IndexOf(endMonster) + 1;
			}
			return 0;
		}
		set{

		}
	}

    public int AttractCount()
    {
        return attractingList.Count;

    }

    public int GetId(Monster m)
    {
        if (myList.Contains(m))
            return myList.IndexOf(m);
        else
            return -1;
    }

    /// <summary>
    /// A scratch list reused on every call, so the list GetShootableMonster returns is emptied and
    /// refilled by the next call.
    /// </summary>
    private List<int> tmpList = new List<int>();

    /// <summary>
    /// Collects the distinct kinds of listed monsters that UtilAlgorithm.IsNormalBird accepts, in
    /// chain order, with duplicates skipped by the Contains check.
    /// </summary>
    public List<int> GetShootableMonster()
    {
        tmpList.Clear();
        foreach(Monster m in myList)
        {
            if (!tmpList.Contains(m.GetKind()) && UtilAlgorithm.IsNormalBird(m.GetKind()))
            {
                tmpList.Add(m.GetKind());
            }
        }
        // OnRemoved indexes this list with Random.Range, so it must never be empty; with no
        // qualifying monster, kind 1 is returned.
        if (tmpList.Count < 1) tmpList.Add(1);
        return tmpList;
    }



    /// <summary>
    /// Returns the live list itself, so a caller's changes alter the chain.
    /// </summary>
    public List<Monster> GetMyList()
    {
        return myList;
    }

    /// <summary>
    /// Clears through ClearAllMonsters(false), then appends every monster from _list in order, so
    /// the chain takes on the order of _list.
    /// </summary>
    public void ChangeMyList(List<Monster> _list)
    {

        ClearAllMonsters(false);
        foreach(Monster m in _list)
        {
            myList.Add(m);
        }
        // The last element is the rearmost monster, or null when _list was empty.
        endMonster = myList.Count > 0 ? myList[myList.Count - 1] : null;
    }
    /// <summary>
    /// Called for m that has a monster behind it; the result is true once m has closed its gap with
    /// that monster.
    /// </summary>
    public bool IfBackCollision(Monster m)
    {
        bool result = false;
        if (myList.IndexOf(m) < myList.Count - 1)
        {
            // Contact is a step gap under disStep + 5, or m has fallen to a lower step than the
            // monster behind it, which breaks the descending order.
            if (GetDeltaStep(myList[myList.IndexOf(m) + 1] ,m) < disStep + 5  || m.GetStep() < myList[myList.IndexOf(m) + 1].GetStep())
            {
				// Runs the backing check, then a chain check from m unless the monster behind is
				// kind 0, then rescans every gap; CheckAttractAll clears attractingList, so it has
				// to run last.
				numAttrackt--;
                result = true;
                if (m.myState == MonsterState.BACKING)
                {
					CheckBack(myList.IndexOf(m));
                }
                if (myList[myList.IndexOf(m) + 1].GetKind() != 0)
                {
                    CheckChains(myList.IndexOf(m),false);
                }
                CheckAttractAll();
            }
        }
        return result;
    }

    /// <summary>
    /// Two monsters count as touching when their steps differ by less than disStep + 10.
    /// </summary>
    private bool IsNearEach(Monster m1,Monster m2)
    {
        
        return Mathf.Abs(m1.GetStep() - m2.GetStep()) < disStep + 10;
    }

    private SpeedController GetSC(string name)
    {
        return SCMgr.GetSC(name);
    }

    /// <summary>
    /// Needs index to have a successor, so it must lie in 0 to Count-2.
    /// </summary>
    private void CheckBack(int index)
    {
        if (index < 0 || index > myList.Count - 2) return;
		int _cur = index;
		
		ClearBackList();
        
		// The "back" controller starts at 0.4 times the current "attrack" speed (an attract speed
		// of 10 gives 4), and "attrack" is stopped.
		GetSC("back").SetSpeed(GetSC("attrack").GetSpeed() * 0.4f, true);
        GetSC("back").SetAcc(0,0.3f);
		GetSC("attrack").SetSpeed(0,true);

		backingList.Add(myList[_cur]);
		// Walks toward index 0 while neighbours touch; the last monster added is the front of the
		// contiguous group that holds index.
		for(;_cur > 0 && IsNearEach(myList[_cur],myList[_cur-1]);_cur--)
		{
			backingList.Add(myList[_cur-1]);
		}
        backMonster = backingList[backingList.Count - 1];
        backingList.Clear();

        // backingList is rebuilt from that front monster through the end of the chain; with a
        // group at indices 3 to 5 in a chain of 9, it holds indices 3 to 8.
        _cur = myList.IndexOf(backMonster);
        backingList.Add(myList[_cur]);
        for (; _cur < myList.Count-1 ; _cur++)
        {
            backingList.Add(myList[_cur + 1]);
        }
        backMonster = null;
	}

    /// <summary>
    /// Empties backingList and stops the "run" controller before CheckBack builds a new group.
    /// </summary>
    private void ClearBackList()
    {
        backingList.Clear();
        GetSC("run").SetSpeed(0, true);
        GetSC("run").SetAcc(1f, 1f);
        
    }

    private Monster endMonster = null;
    /// <summary>
    /// Holds the front of the backing group only while CheckBack runs; it is null again when
    /// CheckBack returns.
    /// </summary>
    private Monster backMonster = null;


    /// <summary>
    /// Returns true when any listed monster with Special EAT lies near m; the first match ends the
    /// search.
    /// </summary>
    private bool NearEator(Monster m)
    {
        bool _result = false;
        foreach(Monster _m in myList)
        {
            // Because the limit multiplies a squared distance, the reach in plain distance is
            // about sqrt(1.414), roughly 1.19 times sqrt(disSqr).
            if(_m.Special == SpecialState.EAT && GetDistSqr( _m.transform.position ,m.transform.position) < disSqr*1.414f )
            {
                _result = true;
                break;
            }
        }
        return _result;
    }

    /// <summary>
    /// Removes every monster in clearList, applying EAT and BOMB bonuses. An empty clearList does
    /// nothing.
    /// </summary>
    private void ClearAndCheck()
    {
        if (clearList.Count < 1) return;
        // The count sent to ScoreMgr is taken before bombs add their neighbours.
        ScoreMgr.Instance.OnRemoved(clearList.Count, clearList[0].transform.position, clearList);
        // Count is read on every pass, so monsters a bomb appends, bombs among them, are removed
        // in this same loop.
        for (int i = 0; i < clearList.Count; i++)
        {
            Monster m = clearList[i];
            if (m.Special == SpecialState.EAT)
            {
                ScoreMgr.Instance.AddScore(1000);
            }
            else if( m.Special == SpecialState.BOMB)
            {
                ExplosionMgr.Instance.MakeBombExp(m.transform.position);
				BossMgr.Instance.CheckBombed(m.transform.position);
                foreach (Monster _m in myList){
                    // A squared distance of 10000 is a radius of 100 units in the XY plane; kind 0
                    // monsters and those already listed are left out.
                    if (GetDistSqr(m.transform.position, _m.transform.position) < 10000 && _m.GetKind() != 0 && !clearList.Contains(_m))
                    {
                        clearList.Add(_m);
                    }
                }

            }
            OnRemoved(m);
        }
        if (myList.Count > 0)
        {
            // Strips kind 0 monsters from the front of the chain. Each pass advances only because
            // OnRemoved takes a listed monster out through RemoveMonsterFromList.
            while (myList.Count > 0 && myList[0].GetKind() == 0)
            {
                OnRemoved(myList[0]);
            }
        }
    }

    /// <summary>
    /// Gives the step for a monster placed just ahead of index (forward) or just behind it; a step
    /// of 300 with disStep 40 gives 340 forward and 260 backward. An index out of range gives 0.01.
    /// </summary>
    private float CalcNearPercent(int index,bool isForward = true)
    {
        float step = 0.01f;
        if(index >=0 && index < myList.Count)
        {
            if (isForward)
            {
                step = myList[index].GetStep() + disStep;
                Debug.Log("percent>>" + step);
            }
            else
            {
                step = myList[index].GetStep() - disStep;
            }
        }
        return step;
    }

    /// <summary>
    /// Removes every monster of the given kind. The attract controller is reset and the gaps
    /// rescanned only after ClearAndCheck, so the gaps the removal left are the ones found.
    /// </summary>
    public void ClearColor(int kind)
    {
        clearList.Clear();
        ExplosionMgr.Instance.MakeColorEraseExp(Vector3.back * 5, kind);
        foreach (Monster m in myList)
        {
            if (m.GetKind() == kind)
            {
                clearList.Add(m);
            }
        }
        SoundMgr.Instance.PlaySound("bomb", false);
        ClearAndCheck();
        GetSC("attrack").Init(3, 3);
        CheckAttractAll();
    }

    private void ClearColor(Monster monster)
    {
        ClearColor(monster.GetKind());
    }

    /// <summary>
    /// One countdown shared by the front and back electric sequences, so both decrement the same
    /// counter.
    /// </summary>
    private static int electricNum = 0;
    /// <summary>
    /// Removes up to _etcNum monsters from the front, one every 0.05 s; the default of 10 finishes
    /// 0.45 s after the first removal, or sooner if the chain empties.
    /// </summary>
    public void ClearFront(int _etcNum= 10 )
    {
        electricNum = _etcNum;
        SoundMgr.Instance.PlaySound("flash", false);
        FrontElectricErase();
    }
    public void ClearBack(int _etcNum = 10 )
    {
        electricNum = _etcNum;
        SoundMgr.Instance.PlaySound("flash", false);
        BackElectricErase();
    }

    /// <summary>
    /// Removes one monster with the electric effect. A BOMB here makes its explosion and boss check
    /// but adds no neighbours.
    /// </summary>
    private void MakeElcClear(Monster m)
    {
        if (m.Special == SpecialState.BOMB)
        {
            ExplosionMgr.Instance.MakeBombExp(m.transform.position);
            BossMgr.Instance.CheckBombed(m.transform.position);
        }

        ExplosionMgr.Instance.MakeElectric(m.transform.position);
        // Overwrites the shared clearList with just m so ScoreMgr sees a single removal.
        clearList.Clear();
        clearList.Add(m);
        ScoreMgr.Instance.OnRemoved(1, m.transform.position,clearList,true);
        OnRemoved(m);
    }

    private void FrontElectricErase()
    {
        // Decrementing first means electricNum 1 removes one monster and schedules nothing more.
        electricNum--;
        if (myList.Count > 0)
        {
            MakeElcClear(myList[0]);
        }
        else
        {
            electricNum = 0;
            return;
        }
        if (electricNum > 0)
        {
            Invoke("FrontElectricErase", 0.05f);
        }
    }

    private void BackElectricErase()
    {
        electricNum--;
        if (myList.Count > 0)
        {
            MakeElcClear(myList[myList.Count-1]);
        }
        else
        {
            electricNum = 0;
            return;
        }
        if (electricNum > 0)
        {
            Invoke("BackElectricErase", 0.05f);
        }
    }

    /// <summary>
    /// Removes non-kind-0 monsters within a squared distance of 40000, a radius of 200 units, from
    /// bombPos.
    /// </summary>
    public void ClearBomb(Vector3 bombPos)
    {
        clearList.Clear();
        ExplosionMgr.Instance.MakeBombExp(bombPos);
        foreach (Monster m in myList)
        {
            if (GetDistSqr(bombPos, m.transform.position) < 40000 && m.GetKind() != 0)
            {
                clearList.Add(m);
            }
        }
        // The break means at most one BadTower, the first found in range, loses health from each
        // bomb.
        foreach(BadTower b in BadTower.btList)
        {
            if(GetDistSqr(bombPos,b.transform.position ) < 40000 )
            {
                b.AddHealth(-1);
                b.myAnim.Play("badHit");
                b.myAnim.AnimationCompleted = b.HandleAnimationEvent;
                break;
            }
        }
        ClearAndCheck();
        GetSC("attrack").Init(3, 3);
        CheckAttractAll();
    }



    /// <summary>
    /// Removes every non-kind-0 monster within the fire radius of bombPos, then resets the attract
    /// controller and rescans the gaps.
    /// </summary>
    public void ClearFire(Vector3 bombPos)
    {
        clearList.Clear();
        float _dis = 90*90;

        foreach (Monster m in myList)
        {
            float _times = 2f;
            if(LevelMgr.Instance.IsTutorialLevel())
            {
                _dis = 1000000;
            }
            
            // Outside tutorials the limit is 8100 * 2 * 2 = 32400, a radius of 180 units; in a
            // tutorial it is 4000000, a radius of 2000.
            if (GetDistSqr(bombPos, m.transform.position) < _dis*_times*_times && m.GetKind() != 0)
            {
                clearList.Add(m);
            }
        }
        ClearAndCheck();
        GetSC("attrack").Init(3, 3);
        CheckAttractAll();
    }
    /// <summary>
    /// State shared by the timed colour-change steps; lastLeft and lastRight keep the original kind
    /// of the neighbour changed last on each side.
    /// </summary>
    private static int _changeKind = 0;
    private static int _changeIndex = 0;
    private static int lastLeft = 0;
    private static int lastRight = 0;
    /// <summary>
    /// Each call moves one more monster toward index 0 from _changeIndex and recolours it unless it
    /// is kind 0.
    /// </summary>
    private void SingleColorChangeR()
    {
        numRight++;
        if (myList.Count < 1) return;
        if (_changeIndex - numRight >= 0)
        {
            // The first two neighbours always change; after that the walk goes on only while each
            // neighbour's kind equals the original kind of the one before. From index 6, indices 5
            // and 4 change, then 3 only if it matched 4.
            if (numRight < 3 || lastRight == myList[_changeIndex - numRight].GetKind() )
            {
                // The next step is scheduled before the recolour; that next call re-checks the
                // index bounds itself.
                Invoke("SingleColorChangeR", 0.1f);
                lastRight = myList[_changeIndex - numRight].GetKind();
                if (lastRight != 0)
                {
                    myList[_changeIndex - numRight].SetKind(_changeKind);
                    ExplosionMgr.Instance.MakeColorChangeExp(myList[_changeIndex - numRight].transform.position, _changeKind);
                }
            }
        }
    }
    /// <summary>
    /// Mirror of SingleColorChangeR, walking toward the rear through higher indices.
    /// </summary>
    private void SingleColorChangeL()
    {
        numLeft++;
        if (_changeIndex + numLeft < myList.Count)
        {
            if (numLeft < 3 || lastLeft == myList[_changeIndex + numLeft].GetKind())
            {
                Invoke("SingleColorChangeL", 0.1f);
                lastLeft = myList[_changeIndex + numLeft].GetKind();
                if (lastLeft != 0)
                {
                    myList[_changeIndex + numLeft].SetKind(_changeKind);
                    ExplosionMgr.Instance.MakeColorChangeExp(myList[_changeIndex + numLeft].transform.position, _changeKind);
                }
            }
        }
    }
    /// <summary>
    /// ColorChange resets these counters to 0 before starting both walks.
    /// </summary>
    private static int numLeft = 3;
    private static int numRight = 3;
    /// <summary>
    /// Recolours the hit monster at once, then spreads the new kind both ways in 0.1 s steps, but
    /// only when the chain has more than one monster.
    /// </summary>
    private void ColorChange(int _index, int kind, Vector3 pos)
    {
        if (myList.Count < 1) return;
        _changeIndex = Mathf.Clamp(_index, 0, myList.Count);
        _changeKind = kind;
        myList[_changeIndex].SetKind(_changeKind);
        ExplosionMgr.Instance.MakeColorChangeExp(myList[_changeIndex].transform.position, _changeKind);
        numLeft = 0;
        numRight = 0;
        if (myList.Count > 1)
        {
            SingleColorChangeL();
            SingleColorChangeR();
        }
    }

    private static int _changeIndexE = 0;
    private static int lastLeftE = 0;
    private static int lastRightE = 0;
    private List<Monster> elcListL = new List<Monster>();
    private List<Monster> elcListR = new List<Monster>();
    /// <summary>
    /// Builds a rear-side list starting at the hit monster and a front-side list, then drains both
    /// at the same time.
    /// </summary>
    private void ClearElectric(int _index)
    {
        if (myList.Count < 1) return;
        elcListL.Clear();
        elcListR.Clear();
        _changeIndexE = Mathf.Clamp(_index, 0, myList.Count);
        elcListL.Add(myList[_changeIndexE]);
        if (myList.Count > 1)
        {
			int offsetL = 1;
			for (;;offsetL++)
			{
                if (_changeIndexE + offsetL < myList.Count)
                {
					// The first four offsets are taken whatever their kind; beyond that, a side
					// grows only while the kind equals the last one added.
					if (offsetL < 5 || lastLeftE == myList[_changeIndexE + offsetL].GetKind())
					{
						// Kind 0 monsters are skipped rather than added, and the loop moves on to
						// the next offset.
						if (myList[_changeIndexE + offsetL].GetKind() == 0) continue;
						lastLeftE = myList[_changeIndexE + offsetL].GetKind();
						elcListL.Add(myList[_changeIndexE + offsetL]);
					}
					else break;
                }
				else break;
			}
			int offsetR = 1;
			for (;;offsetR++)
			{
                if (_changeIndexE - offsetR >= 0)
                {
					if (offsetR < 5 || lastRightE == myList[_changeIndexE - offsetR].GetKind())
					{
						if (myList[_changeIndexE - offsetR].GetKind() == 0) continue;
						lastRightE = myList[_changeIndexE - offsetR].GetKind();
						elcListR.Add(myList[_changeIndexE - offsetR]);
					}
					else break;
                }
				else break;
			}
        }
        ClearElcListL();
        ClearElcListR();
    }

    /// <summary>
    /// Removes the head every 0.02 s until the list is empty; it works by reference, so index
    /// shifts in myList do not matter.
    /// </summary>
    private void ClearElcListL()
    {
        if (elcListL.Count > 0)
        {
            MakeElcClear(elcListL[0]);
            elcListL.RemoveAt(0);
            Invoke("ClearElcListL", 0.02f);
        }
    }

    private void ClearElcListR()
    {
        if (elcListR.Count > 0)
        {
            MakeElcClear(elcListR[0]);
            elcListR.RemoveAt(0);
            Invoke("ClearElcListR", 0.02f);
        }
    }
    /// <summary>
    /// Set from myList[0] when the final monsters go in OnRemoved, and passed on by ShowEndScore.
    /// </summary>
    private float lastStep = 0; //上一个死亡的步数

    /// <summary>
    /// One fire clear at pos if any monster lies within sqrt(disSqr) of it; the break stops a
    /// second clear.
    /// </summary>
    public void CheckFireCollision(Vector3 pos)
    {
        for(int i = 0; i < myList.Count ; i++)
        {
            if(GetDistSqr(pos, myList[i].transform.position) < disSqr)
            {
                ClearFire(pos);
                break;
            }
        }
    }
    /// <summary>
    /// Handles shot m touching the first listed monster within sqrt(disSqr). It returns true when m
    /// was placed in the chain or destroyed against it.
    /// </summary>
    public bool IfCollision(Monster m)
    {

        bool result = false;
        
        foreach (Monster _m in myList) 
        {
            if (GetDistSqr(_m.transform.position, m.transform.position) < disSqr)
            {
                result = true;
                // m takes the path of the monster it hit, which GetInsertIndex needs.
                m.PathId = _m.PathId;
                // Kinds 10, 11, 13 and 14 start their effect and despawn m; a hit on a kind 0
                // monster has no effect and returns false.
                if (m.GetKind() == 10)
                {
                    if (_m.GetKind() != 0)
                    {
                        ClearColor(_m);
                        m.SelfDespawn(); //换浪新的机制 击中物体要消失
                    }
                    else result = false;
                    break;
                }
                if (m.GetKind() == 11)
                {
                    if (_m.GetKind() != 0)
                    {
                        ClearBomb(m.transform.position);
                        m.SelfDespawn();
                    }
                    else result = false;
                    break;
                }
                // Kind 12 triggers a fire clear but always returns false and does not despawn m.
                if (m.GetKind() == 12)
                {
                    if (_m.GetKind() != 0)
                    {
                        ClearFire(m.transform.position);
                    }
                    result = false;
                    break;
                }
                if (m.GetKind() == 14)
                {
                    if(_m.GetKind() != 0)
                    {
                        ClearElectric(myList.IndexOf(_m));
                        m.SelfDespawn();
                    }
                    else result = false;
                    break;
                }
                if(m.GetKind() == 13)
                {
                    if (_m.GetKind() != 0)
                    {
                        ColorChange(myList.IndexOf(_m),m.ChangeKind, _m.transform.position);
                        m.SelfDespawn();
					}
					else result = false;
                    break;
                }
				// _insertIndex is either the hit monster's index, placing m ahead of it, or the
				// next one, placing m behind it.
				int _insertIndex = GetInsertIndex(myList.IndexOf(_m),_m.GetStep(),m.transform.position,_m.PathId);
                // Near an EAT monster the shot explodes instead of joining the chain, and the
                // result stays true.
                if (NearEator(m))
                {
                    ExplosionMgr.Instance.MakeBirdExp(m.transform.position, m.GetKind());
                    m.SelfDespawn();
                }
                else
                {
                    float _step = 0;
                    // This branch places m behind _m and refuses when _m is kind 0.
                    if (_insertIndex != myList.IndexOf(_m))
                    {
                        if (_m.GetKind() == 0)
                        {
                            result = false;
                            break;
                        }
                        Debug.Log("insertIndex>>" + _insertIndex);
                        _step = _m.GetStep();
                        // attractingList runs toward index 0 and backingList toward the rear, so
                        // "behind _m" means before _m in the first and after _m in the second.
                        if (attractingList.Contains(_m))
                        {
                            attractingList.Insert(attractingList.IndexOf(_m), m);
                        }
                        if (backingList.Contains(_m))
                        {
                            backingList.Insert(backingList.IndexOf(_m) + 1, m);
                        }
                    }
                    else
                    {
                        Debug.Log("CalcNearPercent");
                        // Placed ahead of _m, m gets _m's step plus disStep, and the two list
                        // orders flip.
                        _step = CalcNearPercent(_insertIndex);
                        if (attractingList.Contains(_m))
                        {
                            attractingList.Insert(attractingList.IndexOf(_m) + 1, m);
                        }
                        if (backingList.Contains(_m))
                        {
                            backingList.Insert(backingList.IndexOf(_m), m);
                        }
                    }
                    
                    myList.Insert(_insertIndex, m);
                    m.SetStepDelay(_step);
                }
                break;
            }
        }
        return result;
    }

    private void TideList()
    {
        int up;
    }

    /// <summary>
    /// Checks the run around m and falls back to an attract check if nothing clears.
    /// </summary>
    public void CheckChains(Monster m)
    {
        CheckChains(myList.IndexOf(m), true);
    }
    /// <summary>
    /// Gathers the run of matching kinds around insertIndex into clearList and clears it when it
    /// holds 3 or more monsters, or when the start kind is 15.
    /// </summary>
    public void CheckChains(int insertIndex,bool _checkAttract = false)
    {
        clearList.Clear();
        if(insertIndex >=0 && insertIndex < myList.Count)
        {
            clearList.Add(myList[insertIndex]);
        }
        else{
            return;
        }
        // An index outside the chain has already returned, so myList[insertIndex] is safe from
        // here on.
        int _kind = myList[insertIndex].GetKind();

        float _step = myList[insertIndex].GetStep();
        bool combo5 = false ;//同色连球 就算不同色也会出现结算 
        combo5 = (_kind == 15);
        int _index = insertIndex - 1;
        int _collectFromIndex = 0;
        // Toward index 0, each step compares against the kind and step of the monster just added.
        // Kind 15 takes its first neighbour of any kind, and the run then follows that neighbour's
        // kind; gaps must stay under disStep + 40.
        for (; _index >= 0 && ((myList[_index].GetKind() == _kind || _kind == 15)) && Mathf.Abs(_step - myList[_index].GetStep()) < disStep + 40; _kind = myList[_index].GetKind(), _index--)
        {
            _step = myList[_index].GetStep();
            clearList.Add(myList[_index]);
        }
        // Remembers the index just ahead of the run, or -1, which CheckAttract ignores.
        _collectFromIndex = _index;
        _index = insertIndex + 1;
        _kind = myList[insertIndex].GetKind();
        _step = myList[insertIndex].GetStep();
        for (; _index < myList.Count  &&((myList[_index].GetKind() == _kind || _kind == 15)) && Mathf.Abs(_step - myList[_index].GetStep()) < disStep + 40; _kind = myList[_index].GetKind(), _index++)
        {
            _step = myList[_index].GetStep();
            clearList.Add(myList[_index]);
        }
        // With kinds [2,1,1,1,2] at indices 2 to 6 and insertIndex 4, indices 4, 3 and 5 are
        // gathered, they clear, and CheckAttract(2) follows.
        if (clearList.Count > 2 || combo5)
        {
            // A shielded monster loses its shield for 500 points and stays; i-- keeps the loop on
            // the next entry.
            for(int i = 0 ; i < clearList.Count;i++)
            {
                if (clearList[i].Special == SpecialState.SHEILD)
                {
                    ScoreMgr.Instance.AddScore(500);
                    clearList[i].BreakShield();
                    clearList.RemoveAt(i--);
                }
            }
            ClearAndCheck();
            CheckAttract(_collectFromIndex,false);
        }
        else if (_checkAttract)
        {
            CheckAttract(insertIndex, false);
            if (attractingList.Count < 1 ) CheckAttract(insertIndex - 1, false);
        }
    }

    /// <summary>
    /// Ignores z and measures in the XY plane; Vector3 is a struct, so the caller's vectors stay
    /// unchanged.
    /// </summary>
    private float GetDistSqr(Vector3 v1, Vector3 v2)
    {
        v1.z = 0;
        v2.z = 0;
        return Vector3.SqrMagnitude(v1 - v2);
    }


    /// <summary>
    /// Runs 0.6 s after a kind 0 removal in RINGRUN.
    /// </summary>
    private void ChangePath()
    {
        ScoreMgr.Instance.RecordTask(TaskEnum.special_stage_num, 1);
        Messenger<bool>.Broadcast("PathChange",false);
        
    }
    /// <summary>
    /// Every removal passes through here: effects, score, messages, end-of-balls detection, fixing
    /// the shooter's kind and pruning the side lists.
    /// </summary>
    private void OnRemoved(Monster m, bool isDespawn = true, bool showExp = true)
    {
        if (m.GetKind() != 0)
        {
            if (showExp)
            {
                ExplosionMgr.Instance.MakeBirdExp(m.transform.position, m.GetKind());
            }
        }
        else
        {
            // Only a kind 0 monster removed with isDespawn set gives these rewards.
            if (isDespawn)
            {
                ScoreMgr.Instance.AddScore(1000);
				ExplosionMgr.Instance.PlayNice();
                if (GameStateController.Instance.GetGameState() == GameState.RUN)
                {
                    ExplosionMgr.Instance.MakeTimeAddPar(m.transform.position, MonsterCreator.Instance.GetLastAddTime());
                }
                
                if (LevelMgr.Instance.IsEndlessLevel())
                {
                    // PathChange(true) fires on wave indices 1, 4, 7 and so on, since (index - 1)
                    // % 3 is 0.
                    if ((MonsterCreator.Instance.GetWaveIndex() - 1) % 3 == 0 && GameStateController.Instance.GetGameState() == GameState.RUN )
                    {
                        Messenger<bool>.Broadcast("PathChange", true);
                    }
                    else if (GameStateController.Instance.GetGameState() == GameState.RINGRUN)
                    {
                        if (SpecialTutorial.IsSpecialTutorial)
                        {
                            Messenger.Broadcast("SpecialStepExc");
                        }
                        else
                        {
                            Invoke("ChangePath",0.6f);
                        }
                    }
                }
            
                if (LevelMgr.Instance.IsTutorialLevel() )
                {
                    Messenger.Broadcast("StepAdd");
                }
            }
        }
        VictoryController.Instance.OnBirdCleared(m.GetKind());
        if (m.GetKind() == 16 || m.Special == SpecialState.EAT)
        {
            if (LevelMgr.Instance.IsNormalLevel())
            {
                Messenger.Broadcast("SpecialClear");
            }
        }
        if (myList.Contains(m))
        {
            // Tested before removal, so two or fewer monsters still includes m; normal levels then
            // broadcast BallOver, while endless and tutorial levels reset monsterCount.
            if (myList.Count <= 2 && monsterCount >= MonsterCreator.Instance.GetTotalCount() )
            {
                if (LevelMgr.Instance.IsEndlessLevel() || LevelMgr.Instance.IsTutorialLevel())
                {
                    monsterCount = 0;
                }
				else
				{
					lastStep = myList[0].GetStep();
					Messenger.Broadcast("BallOver");
				}
                
            }
            RemoveMonsterFromList(m);
            List<int> availableKinds = GetShootableMonster();
            // If the shooter holds a kind below 5 that no longer appears in the chain, a random
            // remaining kind replaces it, except in tutorials.
            if ( !availableKinds.Contains(ShootPoint.Instance.GetNowKind()) && ShootPoint.Instance.GetNowKind() < 5 && !LevelMgr.Instance.IsTutorialLevel())
            {
                ShootPoint.Instance.SetNowKind(availableKinds[Random.Range(0, availableKinds.Count)]);
            }
        }

        // m is also dropped from every side list, so no list keeps a removed monster.
        if (attractingList.Contains(m)) attractingList.Remove(m);
        if (backingList.Contains(m)) backingList.Remove(m);
        if (pushList.Contains(m)) pushList.Remove(m);
        if (removedList.Contains(m)) removedList.Remove(m);
		if (removedList2.Contains(m)) removedList2.Remove(m);
        if (isDespawn)
            m.SelfDespawn();
    }

    public void ShowEndScore()
    {
        ScoreMgr.Instance.ShowEndScore(lastStep);
    }

    /// <summary>
    /// front checks the monster at index - 1 and is false for the first monster; otherwise the
    /// monster behind is checked, and the last monster gives true.
    /// </summary>
    public bool HasNearMonster(Monster m,bool front = true)
    {
        bool result = true;
        int _index = myList.IndexOf(m);
        if(front)
        {
            if (_index <= 0 || !IsNearEach(myList[_index - 1], m)) result = false;
        }
        else
        {
            if (_index != myList.Count - 1) result = IsNearEach(myList[_index + 1], m);

        }
        return result;
    }

    /// <summary>
    /// Skipped while IsSpeedUp. It resets the attract state and starts an attract only at the first
    /// qualifying gap from the front.
    /// </summary>
    private void CheckAttractAll()
    {
        if (IsSpeedUp) return;
        attractingList.Clear();
		numAttrackt = 0;
        bool nothingAttracted = true;
        for (int i = 0; i < myList.Count - 1; i++)
        {
            Monster m0 = myList[i];
            Monster m1 = myList[i + 1];
            // A gap qualifies when it exceeds disStep + 40 and the pair shares a kind or the rear
            // one is kind 0.
            if (GetDeltaStep(m0,m1) > disStep+40)
            {
				if (m0.GetKind() == m1.GetKind() || m1.GetKind() == 0)
				{
					CheckAttract(i, false);
                    nothingAttracted = false;
                    break;
				}
            }
        }
        // The combo resets only when no gap qualified.
        if (nothingAttracted) ScoreMgr.Instance.ResetCombo();
    }
    
    /// <summary>
    /// index must have a successor. addition set skips resetting the "attrack" controller.
    /// </summary>
    private void CheckAttract(int index,bool addition = false)
    {
        if (index < 0 || index > myList.Count - 2) return;
        int _index = index;
        if(!addition)GetSC("attrack").Init(3, 3);
        if (myList[_index].GetKind() == myList[_index + 1].GetKind() || myList[_index + 1].GetKind() == 0)
        {
            // A monster in pushList is not attracted.
            if (!pushList.Contains(myList[_index]) && GetDeltaStep(myList[_index+1],myList[_index]) > disStep+40)
            {
				numAttrackt++;
                myList[_index].myState = MonsterState.BACKING;
                attractingList.Add(myList[_index]);
                // Adds the monsters ahead while consecutive gaps stay under disStep + 30, so the
                // whole group moves back together, listed from the rear toward index 0.
                for (; _index > 0 && GetDeltaStep(myList[_index - 1], myList[_index])< disStep+30; _index--)
                {
                    attractingList.Add(myList[_index - 1]);
                }
            }
        }
    }

	/// <summary>
	/// Picks whether the shot goes ahead of or behind the hit monster by comparing its position
	/// with path points 20 steps on either side.
	/// </summary>
	private int GetInsertIndex(int baseIndex,float oriStep,Vector3 myPos,int pathId = 0)
	{
        float _step0 = oriStep - 20;
        // When oriStep is under 70 the rear sample would fall below step 50, so the shot goes
        // ahead of the hit monster.
        if (_step0 < 50) return baseIndex;
        float _step1 = oriStep + 20;
        Vector3 _v0 = LevelMgr.Instance.GetPosByStep(_step0,pathId);
        Vector3 _v1 = LevelMgr.Instance.GetPosByStep(_step1, pathId);
		// Nearer the rear sample, such as step 180 for oriStep 200, means behind, at baseIndex +
		// 1.
		if (GetDistSqr(myPos,_v0) < GetDistSqr(myPos,_v1))
		{
			return baseIndex + 1;
		}
		return baseIndex;
	}
}
