/*
 * A boss that shuttles in a straight line between two scene markers and fires bullets at the
 * shooter. SetUp places it at the start marker, and StartDown and StartUp then chain each other
 * through iTween's oncomplete callback. A bomb hit stops the tween and stuns the boss for 3
 * seconds, after which CanHurt restarts the downward leg.
 */
using UnityEngine;

public class BullBoss : InGameBoss {
	
    Vector3 startPos;
    Vector3 endPos;
    public BullBullet bulletPrefab;

    public void SetUp(float _scale, int _maxHealth)
    {
        base.SetUp(_scale, _maxHealth);
		try
		{
			// GameObject.Find returns null when a marker is missing, so the property access
			// throws. The catch then falls back to points 30 units inside the left screen edge and
			// 100 units inside the camera's top and bottom.
			startPos = GameObject.Find("startTrans").transform.position;
			endPos = GameObject.Find("endTrans").transform.position;
		}
		catch
		{
			Debug.Log("start || end Pos not found!<<");
			startPos = new Vector3(-Screen.width / 2 + 30f, BackgroundHeightAdaption.CameraHeight - 100f, 0f);
			endPos = new Vector3(-Screen.width / 2 + 30f, -BackgroundHeightAdaption.CameraHeight + 100f, 0f);
		}

        transform.position = startPos;
        StartDown();
    }

    public override void OnBombed()
    {
        // Hits during the stun or after death are ignored.
        if (isDead || !canHurt) {
            return;
        }
        CancelInvoke("StartUp");
        CancelInvoke("StartDown");
        health--;
        UpdateHealthSpr();
        if (health <= 0)
        {
            Dead();
        }
        else
        {
            canHurt = false;
            yunObj.SetActive(true);
            Invoke("CanHurt", 3f);
            try
            {
                // The tweens are named after the GameObject, so they can be stopped by that name.
                iTween.StopByName(this.gameObject.name);
            }
            catch { }
        }
    }

    private void CanHurt()
    {
        canHurt = true;
        yunObj.SetActive(false);
        // Movement always resumes downward, whichever leg was interrupted.
        StartDown();
    }

    protected override void FireProc() {
        BullBullet bb = PoolManager.Pools["BulletPool"].Spawn(bulletPrefab.transform, transform.position, Quaternion.identity).GetComponent<BullBullet>();
        PreFire();
        bb.Fire();
    }

    private void StartDown()
    {
        if (isDead) {
            return;
        }
        iTween.MoveTo(this.gameObject, iTween.Hash("position", endPos, "easetype", "linear", "speed", speed, "oncomplete", "StartUp", "name", gameObject.name));
    }

    private void StartUp()
    {
        if (isDead) {
            return;
        }
        iTween.MoveTo(this.gameObject, iTween.Hash("position", startPos, "easetype", "linear", "speed", speed, "oncomplete", "StartDown", "name", gameObject.name));
    }
}
