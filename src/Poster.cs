/*
 * Shows a three-second loading screen: Start plays a full-screen movie and records the time, then
 * each frame turns a circle sprite and steps three dots, and after three seconds the MENU scene
 * loads.
 */
using UnityEngine;
public class Poster : MonoBehaviour
{
    public UISprite circleSprite;

    public UISprite point1;
    public UISprite point2;
    public UISprite point3;

    private int index = 0;
    private float startTime;
    private int count = 1;

    void Start()
    {
        this.startTime = Time.time;
        Handheld.PlayFullScreenMovie("TuZi_1.mov", Color.black, FullScreenMovieControlMode.CancelOnInput);
    }

    void Update()
    {
        if (Time.time - startTime <= 3.0f)
        {
            // The angle is count/30 radians turned into degrees and negated, so the circle turns
            // clockwise by one frame step; at count 30 it sits at -57.3 degrees.
            circleSprite.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, -(count / 30f * 57.29578f)));
            // Index runs 0 to 31, so each dot state lasts eight frames; frames 8 to 15 show only
            // the first dot.
            switch (index)
            {
                case 0:
                    point1.enabled = false;
                    point2.enabled = false;
                    point3.enabled = false;
                    break;
                case 8:
                    point1.enabled = true;
                    point2.enabled = false;
                    point3.enabled = false;
                    break;
                case 16:
                    point1.enabled = true;
                    point2.enabled = true;
                    point3.enabled = false;
                    break;
                case 24:
                    point1.enabled = true;
                    point2.enabled = true;
                    point3.enabled = true;
                    break;
                default:
                    break;
            }
            index++;
            index %= 32;
            count++;
        }
        else {
            Application.LoadLevel("MENU");
        }
    }
}
