/*
 * Spawns skill pickups, detects a bird touching one and casts skills. CreateBonusAt keeps pickups
 * inside the screen and tracks them in myBonusList. IfBonusCollision collects the first pickup
 * within reach and remembers the bird's kind, which CastSkill later uses for colour erase. Pickups
 * leave the list through DespwanSkillBonus, both when collected and on timeout.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkillBonusMgr : SingletonDestroyable<SkillBonusMgr> {
    private List<SkillBonus> myBonusList = new List<SkillBonus>();
    public SkillBonus skillBonusPrefab;
    /// <summary>
    /// Kind of the bird that last collected a pickup. The colour erase skill clears this kind
    /// unless state is 1.
    /// </summary>
    private int lastKind = 1;

    public static SkillBonusMgr Instance {
        get { return mInstance; }
        set { mInstance = value; }
    }    
    // Use this for initialization
	void Start () {
        }

    public void CreateBonusAt(Vector3 pos,Skill skill) {
        
        // Shifts the point into 0..width and 0..height, clamps it 5 units inside each edge, then
        // shifts it back and moves it 5 units along Vector3.back. At width 1280, x = 700 becomes
        // 1340, is clamped to 1275 and ends at 635.
        Vector3 offsetPos = pos + new Vector3(Screen.width/ 2f, Screen.height / 2f);
        offsetPos.x = Mathf.Clamp(offsetPos.x, 5f, Screen.width - 5);
        offsetPos.y = Mathf.Clamp(offsetPos.y, 5f, Screen.height - 5);
        SkillBonus sb = PoolManager.Pools["BombExp"].Spawn(skillBonusPrefab.transform).GetComponent<SkillBonus>();
        sb.transform.position = offsetPos - new Vector3(Screen.width / 2f, Screen.height / 2f) + Vector3.back * 5;
        sb.SetUp(skill);
        myBonusList.Add(sb);
    }

    public bool IfBonusCollision(Monster m) {
        bool hit = false;
        if (myBonusList.Count < 1) {
            return hit;
        }
        Vector3 monsterPos = m.transform.position;
        for (int i = 0; i < myBonusList.Count; i++) {
            Vector3 bonusPos = myBonusList[i].transform.position;
            // 10000 is 100 squared.
            if (Vector3.SqrMagnitude(monsterPos - bonusPos) < 10000) {
                hit = true;
                lastKind = m.GetKind();

                // OnCollected removes this pickup from the list, so the loop must stop right after
                // it.
                myBonusList[i].OnCollected();

                break;
            }
        }
        return hit;
    }

    public void ClearAllBonus() {
        // Walks backwards because DespwanSkillBonus removes each entry from the list being walked.
        for (int i = myBonusList.Count - 1; i >= 0; i--) {
            DespwanSkillBonus(myBonusList[i]);
        }
        myBonusList.Clear();
    }

    public void DespwanSkillBonus(SkillBonus sb) {
        if (myBonusList.Contains(sb)) {
            myBonusList.Remove(sb);
        }
        // Guarded so a pickup already returned to the pool is not despawned again.
        if (PoolManager.Pools["BombExp"].IsSpawned(sb.transform)) {
            PoolManager.Pools["BombExp"].Despawn(sb.transform);
        }
    }

    public void CastSkill(Skill _skill,Vector3 pos,int state = 0) {

        if (_skill == Skill.FIRE) {
            ShootPoint.Instance.OnFire();
        }else if (_skill == Skill.SLOW) {
            // Passes 0.5, 1, and 5 plus the player's SLOW skill add.
            MonsterListMgr.Instance.OnSlow(0.5f, 1, 5f + Player.Instance.GetSkillAdd(Skill.SLOW));
            ExplosionMgr.Instance.MakeIceExp(pos);
        } else if (_skill == Skill.ERASE) {
            MonsterListMgr.Instance.ClearFront(10);
        }else if (_skill == Skill.COLORCHANGE) {
            ShootPoint.Instance.OnChange();
        }else if (_skill == Skill.AJUST) {
            MonsterListMgr.Instance.OnAjustBird();
        }else if (_skill == Skill.ERASE2) {
            ShootPoint.Instance.OnElc();
        }else if (_skill == Skill.REPLACEBALL) {
            ShootPoint.Instance.OnAny();
        }else if (_skill == Skill.FROZEN) {
            MonsterListMgr.Instance.OnFrozen();
        } else if (_skill == Skill.COLORERASE) {
            // State 1 clears the shooter's current kind; any other state clears the kind recorded
            // at the last pickup collision.
            if (state == 1) {
                MonsterListMgr.Instance.ClearColor(ShootPoint.Instance.GetNowKind());
            } else {
                MonsterListMgr.Instance.ClearColor(lastKind);
            }
            ShootPoint.Instance.RefreshMonster();
        }
    }
}
