/*
 * A pickup showing a skill that hovers around its spawn point and despawns after 5 seconds. Skills
 * ordered before COLORCHANGE in the enum fly for one second to a fixed point and are added to the
 * player's stock. The rest stay put and are cast where they are when collected.
 */
using UnityEngine;

public class SkillBonus : MonoBehaviour {
    public tk2dSpriteAnimator bonusSpr;
    private Vector3 oriPos;
    private Skill mSkill;
    public void SetUp(Skill s) {
        mSkill = s;
        bonusSpr.Play(s.ToString());
        oriPos = transform.position;
        // A pooled instance may still hold the previous timer.
        CancelInvoke("SelfDespawn");
        Invoke("SelfDespawn", 5f);
        if (s >= Skill.COLORCHANGE) {
            return;
        }
        Vector3[] path = new Vector3[2];
        path[0] = transform.position;
        // x = Screen.width/2 - 80 and y = 45 - Screen.height/2; at 1280×720 this is (560, -315).
        path[1] = new Vector3(Screen.width*0.5f-80f, 45f - 0.5f*Screen.height, -3f);
        iTween.MoveTo(this.gameObject, iTween.Hash("path", path, "easetype", "linear", "time", 1f, "oncomplete", "OnCollected"));
    }
    public void OnCollected() {
        if (mSkill >= Skill.COLORCHANGE) {
            SkillBonusMgr.Instance.CastSkill(mSkill, transform.position);
        } else {
            Player.Instance.AddGameSkill(mSkill, 1);
            InGameUI.Instance.RefreshText();
        }
        SelfDespawn();
    }
    private void SelfDespawn() {
        SkillBonusMgr.Instance.DespwanSkillBonus(this);
    }
	// Update is called once per frame
	void Update () {
        // Bobs ±5 units horizontally and ±15 vertically around oriPos.
        transform.position = oriPos + new Vector3(Mathf.Cos(Time.time) * 5f, Mathf.Sin(Time.time) * 15, 0);
	}
}
