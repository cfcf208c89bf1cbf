/*
 * Flies a pooled time-bonus particle along a curved iTween path to a fixed spot near the top left.
 * It then adds its time to the game clock and returns itself to the BombExp pool. The tag marks
 * the bonus as in flight until OnCollected clears it.
 */
using UnityEngine;

public class TimeAddBonus : MonoBehaviour
{
    public ParticleSystem par;

    private float myAddTime;

    private float oriSize;

    public void SetUp(float time)
    {
        // Bonuses under 0.3 get the smaller particle size.
        if (time < 0.3f)
        {
            par.startSize = 30;
        }
        else
        {
            par.startSize = 55;
        }

        par.Play();

        myAddTime = time;

        // 贝塞尔移动到左上角
        Vector3[] path = new Vector3[3];
        path[0] = transform.position;
        // The middle point is random, from -100 to 100 sideways and from -20 to 100 upward, so
        // each path bends differently.
        path[1] = new Vector3(path[0].x + Random.Range(-100f, 100f), path[0].y + Random.Range(-20f, 100f), -3);
        path[2] = new Vector3(-200, BackgroundHeightAdaption.CameraHeight - 40, -3);
        gameObject.tag = "TimeAddBonus";
        iTween.MoveTo(gameObject, iTween.Hash("path", path, "easetype", "linear", "time", 1.0f,
            "oncomplete", "OnCollected"));
    }

    public void OnCollected() {
        gameObject.tag = "Untagged";
        par.Stop();
        par.Clear();
        GameStateController.Instance.AddTime(myAddTime);

        // Despawns only when the BombExp pool spawned this object.
        if (PoolManager.Pools["BombExp"].IsSpawned(transform)) {
            PoolManager.Pools["BombExp"].Despawn(transform);
        }
    }
}
