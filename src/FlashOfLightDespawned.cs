using UnityEngine;

public class FlashOfLightDespawned : MonoBehaviour
{
	public FlashOfLightDespawned flashPar;
    private void OnSpawned()
    {
        Invoke("flashDespawned", 5.0f);
    }

	public void flashDespawned(){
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
