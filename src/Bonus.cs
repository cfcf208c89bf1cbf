using UnityEngine;

public class Bonus : MonoBehaviour {

	public tk2dSpriteAnimator bonusSpr;

	
	// Use this for initialization
	void OnSpawned () {
		bonusSpr.Play();
		Invoke("SelfDespawn",5f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public  void SelfDespawn(){
		if (PoolManager.Pools["BonusPool"].IsSpawned(transform))
		{
			PoolManager.Pools["BonusPool"].Despawn(transform);
			BonusTower.RemoveBonus(this);
		}
	}
}
