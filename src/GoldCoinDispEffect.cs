using UnityEngine;

public class GoldCoinDispEffect : MonoBehaviour
{
	public ParticleSystem dispPar;
    private void OnSpawned()
    {
        Invoke("dispParSpawned", 2.0f);
    }

	public void dispParSpawned(){
		if(PoolManager.Pools["BonusPool"].IsSpawned(transform))
        	PoolManager.Pools["BonusPool"].Despawn(transform);
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
