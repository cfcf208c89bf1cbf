/*
 * Moves a pooled bullet a fixed way each frame and turns it and its particle system to face that
 * way. The bullet asks MonsterListMgr for a hit at each position and goes back to BulletPool once
 * it leaves the box from minus to plus the screen width and height. SetUp must run after each
 * spawn, since it sets both Dir and Speed.
 */
using UnityEngine;

public class FireBullet : MonoBehaviour {
	public ParticleSystem par;
	public Vector3 Dir;
	public float Speed;
	public void SetUp(float _speed, Vector3 _dir)
	{
		Dir = _dir;
		
		Vector3 rotateAngles = Quaternion.FromToRotation (Vector3.up, _dir).eulerAngles;
		// When the Euler result puts 180 in y, the same turn is written as 180 in z, so the z
		// angle read for the particles below carries it.
		if (rotateAngles.y == 180) {
			rotateAngles.z = 180;
			rotateAngles.y = 0;
			
		}
		
		transform.rotation =Quaternion.identity;
		transform.eulerAngles = rotateAngles;
		
		
		// startRotation is in radians, so the z angle in degrees is negated and multiplied by
		// pi/180; for example 90 degrees becomes about -1.571.
		par.startRotation = -transform.rotation.eulerAngles.z * Mathf.PI/180f;
		Speed = _speed;


		par.Play ();
		
	}

	void SelfDespawn()
	{

		par.Stop ();
		par.Clear ();
		// The bullet is moved back to the shoot point before despawning, so a reused bullet does
		// not start where the last one left off.
		transform.position = ShootPoint.Instance.transform.position;


		// The IsSpawned check keeps a bullet that is already back in the pool from being despawned
		// again.
		if(PoolManager.Pools["BulletPool"].IsSpawned(transform))
		{
			PoolManager.Pools["BulletPool"].Despawn(transform);
		}
	}
	void Update () {
		transform.Translate (Dir * UtilAlgorithm.GetDeltaTime () * Speed);

		if (transform.position.x > Screen.width || transform.position.x < - Screen.width ||
			transform.position.y > Screen.height || transform.position.y < - Screen.height)
			SelfDespawn ();
		MonsterListMgr.Instance.CheckFireCollision(transform.position);
	}
}
