/*
 * A pooled boss bullet that flies straight at the shooter's position at the moment of firing. It
 * despawns when it reaches the shooter or leaves the play area.
 */
using UnityEngine;

public class BullBullet : MonoBehaviour {
    Vector3 velocity;
    Vector3 dir;
    public ParticleSystem myPar;
    int kind;   

	/// <summary>
	/// Pool reuse hook: clears the velocity so a respawned bullet stays still until Fire is called.
	/// </summary>
	void OnSpawned() {
        kind = 0;
        velocity = Vector3.zero;
	}

    public void Fire(){
        dir = ShootPoint.Instance.transform.position - transform.position;
        dir.Normalize();
        // Moves at 500 units per second along the aim captured here; the bullet does not home.
        velocity = dir * 500;
    }

    private void SelfDespawn() {
        myPar.Stop();
        myPar.Clear();
        PoolManager.Pools["BulletPool"].Despawn(transform);
    }

    private bool OutOfScreen() {
        Vector3 pos = transform.position;
        // The play area is ±2000 units on either axis.
        return pos.x > 2000 || pos.x < -2000 || pos.y > 2000 || pos.y < -2000;
    }
   
    // Update is called once per frame
	void Update () {
        transform.Translate(velocity * Time.deltaTime);
        // Hit radius of 90 units, compared squared.
        if (Vector3.SqrMagnitude(transform.position - ShootPoint.Instance.transform.position) < 90*90)
        {
            ShootPoint.Instance.ShootedByBoss();
            SelfDespawn();
        }
        if (OutOfScreen()) {
            SelfDespawn();
        }
	}

}
