/*
 * Plays a looping squash-and-stretch on its object while the player has tasks, and holds it at
 * normal scale when there are none. Change1, Change2 and Change3 each start a 0.35-second iTween
 * scale whose oncomplete names the next step, so the chain runs by itself. Update decides whether
 * to start or stop it on the first frame and again whenever the player's reward flag is raised.
 */
using System.Collections;
using UnityEngine;

public class GiftAnimScript : MonoBehaviour
{
    private bool isInited;

    private bool isLooping = true;

    // Use this for initialization
    private void Start()
    {
    }

    private void Change1()
    {
        var hash = new Hashtable();
        hash.Add("scale", new Vector3(1.05f, 0.95f, 0f));
        hash.Add("easetype", "linear");
        hash.Add("time", 0.35f);
        hash.Add("oncomplete", "Change2");
        iTween.ScaleTo(gameObject, hash);
    }

    private void Change2()
    {
        var hash = new Hashtable();
        hash.Add("scale", new Vector3(1f, 1f, 0f));
        hash.Add("easetype", "linear");
        hash.Add("time", 0.35f);
        hash.Add("oncomplete", "Change3");
        iTween.ScaleTo(gameObject, hash);
    }

    private void Change3()
    {
        // If the chain is still running after Stop, it ends here, after Change2 has brought the
        // scale back to (1, 1), so the loop finishes on the rest pose and not mid-squash.
        if (!isLooping)
            return;
        var hash = new Hashtable();
        hash.Add("scale", new Vector3(0.95f, 1.05f, 0f));
        hash.Add("easetype", "linear");
        hash.Add("time", 0.35f);
        hash.Add("oncomplete", "Change1");
        iTween.ScaleTo(gameObject, hash);
    }

    private void Stop()
    {
        isLooping = false;
    }

    // Update is called once per frame
    private void Update()
    {
        if (!isInited || Player.Instance.needRefreshReward)
        {
            Player.Instance.needRefreshReward = false;
            if (Player.Instance.taskCount == 0)
            {
                Stop();
                gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
            }
            else
            {
                isLooping = true;
                Change1();
            }
            isInited = true;
        }
    }
}
