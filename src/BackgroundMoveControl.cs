/*
 * Scrolls four clouds and the sun sideways every frame while the game is in START or RUN. Each one
 * wraps to the far side when it passes a fixed world x. In every other state the frame skips the
 * movement, so the background holds still.
 */
using UnityEngine;

public class BackgroundMoveControl : MonoBehaviour
{
    public GameObject foreCloud11;
    public GameObject foreCloud12;
    public GameObject foreCloud21;
    public GameObject foreCloud22;
    public GameObject foreCloud31;
    public GameObject foreCloud32;
    public GameObject cloud1;
    public GameObject cloud2;
    public GameObject cloud3;
    public GameObject cloud4;
    public GameObject sun;
    /// <summary>
    /// Speeds are scaled by Time.deltaTime, so they are units per second. A negative value reverses
    /// the direction the code gives.
    /// </summary>
    public float foreCloud1Speed;
    public float foreCloud2Speed;
    public float foreCloud3Speed;
    public float cloud1Speed;
    public float cloud2Speed;
    public float cloud3Speed;
    public float cloud4Speed;
    public float stone1Speed;
    public float stone2Speed;
    public float stone3Speed;
    public float stone1RotateSpeed;
    public float stone2RotateSpeed;
    public float stone3RotateSpeed;
    public float sunSpeed;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (GameStateController.Instance.GetGameState() == GameState.START || GameStateController.Instance.GetGameState() == GameState.RUN)
        {
            // cloud1 and cloud4 drift left, and cloud2, cloud3 and the sun drift right.
            cloud1.transform.Translate(Vector3.left * Time.deltaTime * cloud1Speed);            
            cloud2.transform.Translate(Vector3.right * Time.deltaTime * cloud2Speed);
            cloud3.transform.Translate(Vector3.right * Time.deltaTime * cloud3Speed);
            cloud4.transform.Translate(Vector3.left * Time.deltaTime * cloud4Speed);
            sun.transform.Translate(Vector3.right * Time.deltaTime * sunSpeed);

            // cloud1 wraps at -639.8 but restarts at 400, so its loop is 1039.8 units. At speed
            // 20, one loop takes about 52 seconds.
            if (cloud1.transform.position.x < -639.8f)
            {
                cloud1.transform.position = new Vector3(400, cloud1.transform.position.y, cloud1.transform.position.z);
            }

            // Right-moving clouds jump from past 400 back to -400, an 800-unit loop. y and z stay
            // as they were.
            if (cloud2.transform.position.x > 400)
            {
                cloud2.transform.position = new Vector3(-400, cloud2.transform.position.y, cloud2.transform.position.z);
            }

            if (cloud3.transform.position.x > 400)
            {
                cloud3.transform.position = new Vector3(-400, cloud3.transform.position.y, cloud3.transform.position.z);
            }

            // cloud4 wraps at -400 and restarts at 400, the same 800-unit loop as the right-moving
            // clouds.
            if (cloud4.transform.position.x < -400)
            {
                cloud4.transform.position = new Vector3(400, cloud4.transform.position.y, cloud4.transform.position.z);
            }

            // The sun loops over 1100 units, from past 550 back to -550.
            if (sun.transform.position.x > 550)
            {
                sun.transform.position = new Vector3(-550, sun.transform.position.y, sun.transform.position.z);
            }
        }
    }
}
