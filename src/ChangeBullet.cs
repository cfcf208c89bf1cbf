/*
 * A pooled homing bullet that re-aims at its target Monster every frame at 500 units per second.
 * On arriving within 30 units, it sets the monster's special state to EAT and despawns.
 */
using UnityEngine;

public class ChangeBullet : MonoBehaviour {
    Vector3 velocity;
    int kind;   
     Monster targetMonster;
    public ParticleSystem myPar;


	void OnSpawned() {

        kind = 0;
        velocity = Vector3.zero;
	}

    public void FireTo(Monster m) {
        targetMonster = m;
    }

    private void SelfDespawn() {
        myPar.Stop();
        myPar.Clear();
        PoolManager.Pools["BulletPool"].Despawn(transform);
    }

	// Update is called once per frame
	void Update () {

        // The target stays null until FireTo supplies one, so a bullet spawned without FireTo
        // despawns on its first Update. A destroyed target also compares as null under Unity's
        // equality.
        if (targetMonster != null) {
            Vector3 dir = targetMonster.transform.position - transform.position;
            dir.Normalize();
            velocity = dir * 500;
            transform.Translate(velocity * Time.deltaTime);
            if (Vector3.SqrMagnitude(transform.position - targetMonster.transform.position) < 30 * 30) {

                targetMonster.SetSpecial(SpecialState.EAT);
                SelfDespawn();
            }
        } else {
            SelfDespawn();
        }

	}
}
