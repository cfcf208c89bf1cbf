/*
 * Configures a level button's sprite animation and its star and text visibility from a state name
 * and star count, and finds the animator and star child itself when they are not assigned.
 */
using UnityEngine;

public class LevelButton : MonoBehaviour
{
    public tk2dSpriteAnimator myAnim;
    public StarShower myStar;
    public int NumStars;
	public tk2dTextMesh textMesh;

    // Use this for initialization
    void Start()
    {
        if (myAnim == null)
            myAnim = gameObject.GetComponentInChildren<tk2dSpriteAnimator>();

        if (myStar == null)
            myStar = gameObject.GetComponentInChildren<StarShower>();
    }

    public void SetUp(string anim, int stars = 0, int index = 0)
    {
		if (myAnim != null) {
			myAnim.Play (anim);
		}
        if (myStar != null)
        {
            myAnim.Play(stars.ToString());
            myStar.gameObject.SetActive(false);
			textMesh.gameObject.SetActive(true);
        }
        // A "lock" state overrides any animation played above and hides the level number text.
        if (anim == "lock")
        {
            myAnim.Play("lock");
			textMesh.gameObject.SetActive(false);
        }


        NumStars = stars;

    }

    // Update is called once per frame
    void Update()
    {

    }
}
