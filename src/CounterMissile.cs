/*
 * Flies a pooled missile toward the first BadTower at 800 units per second. On arrival it makes an
 * explosion, takes one health from that tower and despawns itself to the BombExp pool.
 */
using UnityEngine;

public class CounterMissile : MonoBehaviour
{
	public ParticleSystem par;
	private float speed = 800f;
	private Vector3 tarPos = Vector3.zero;
	
	void OnSpawned()
	{
		// The target is read once at spawn, and this needs btList to hold at least one tower.
		tarPos = BadTower.btList[0].transform.position;
		transform.position = new Vector3(transform.position.x,transform.position.y,tarPos.z);

	}
	
	
	void Update ()
	{
		Vector3 v = tarPos-transform.position;
		v.Normalize();
		transform.Translate(v*Time.deltaTime*speed);
		// 2500 is a squared distance, so the hit fires within 50 units of the target.
		if(Vector3.SqrMagnitude(transform.position-tarPos)<2500)
		{
			ExplosionMgr.Instance.MakeBombExp(tarPos);
			// The break makes only the first tower in btList lose health.
			foreach(BadTower bt in BadTower.btList)
			{
				bt.AddHealth(-1);
				break;
			}
			par.Clear ();
			PoolManager.Pools["BombExp"].Despawn(transform);
		}
	}
}
