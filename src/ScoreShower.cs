/*
 * Shows a pooled "+score" label that rises for 0.6 s, then fades out and returns itself to
 * ScorePool.
 */
using UnityEngine;

public class ScoreShower : MonoBehaviour
{
    public UILabel myLabel;

    float lifeTime = 0f;
    float startTime = 0f;

    public void SetUp(Vector3 pos, string text)
    {
        startTime = Time.time;
        lifeTime = 1f;
        myLabel.text = "+" + text;
        myLabel.alpha = 1f;
        // Texts over five characters (six or more digits) get a larger font and a 2 s life; others
        // live 1.5 s.
        if (text.Length > 5)
        {
            myLabel.fontSize = 40;
            lifeTime = 2.0f;
        }
        else
        {
            myLabel.fontSize = 20;
            lifeTime = 1.5f;
        }
        transform.position = pos + Vector3.back * 3f + Vector3.up * 10f;
        transform.localScale = Vector3.one * 1.5f;
        // Setting the parent after positioning keeps the world position set above.
        transform.parent = InGameUI.Instance.transform;
        Invoke("SelfDespawn", lifeTime);
    }

    void SelfDespawn()
    {
        // The check avoids despawning an instance that is already back in the pool.
        if (PoolManager.Pools["ScorePool"].IsSpawned(transform))
        {
            PoolManager.Pools["ScorePool"].Despawn(transform);
        }
    }

	// Update is called once per frame
	void Update ()
    {
        if (Time.time - startTime < 0.6f)
        {
            transform.Translate(Vector3.up * 60f * Time.deltaTime);
        }
        else
        {
            // Fades linearly from 1 at 0.6 s to 0 at lifeTime; with a 1.5 s life, alpha is 0.5 at
            // 1.05 s.
            myLabel.alpha = (startTime + lifeTime - Time.time) / (lifeTime - 0.6f);
        }
	}
}
