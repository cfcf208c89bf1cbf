using UnityEngine;

public class ShowGoldCoinEffect : MonoBehaviour {
    public ParticleSystem GoldCoinPar;
	void OnSpawned() {
        Invoke("CoinSpawn",3f);
	}

    public void CoinSpawn() {
        if (PoolManager.Pools["BonusPool"].IsSpawned(transform)) {
            PoolManager.Pools["BonusPool"].Despawn(transform);
        }
    }
    // Use this for initialization
	void Start () {
	

	}

	// Update is called once per frame
	void Update () {

	}
	
}
