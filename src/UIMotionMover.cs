/*
 * Tilt parallax: each frame, accelerometer x is scaled by 20 and clamped to ±20. The star moves to
 * that local x and the background to its negative. A tilt of 0.5 gives 10 and -10; a tilt of 1.5
 * clamps to 20.
 */
using UnityEngine;

public class UIMotionMover : MonoBehaviour {

	public GameObject starSpr;
	public GameObject backGroundSpr;
	Vector3 oriStar;
	Vector3 oribackGround;
	float detalX;
	// Use this for initialization
	void Start () {
		detalX = 0;
		oriStar = starSpr.transform.position;
		oribackGround = backGroundSpr.transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		detalX = Input.acceleration.x * 20;
	
		detalX = Mathf.Clamp(detalX,-20,20);
		
		Vector3 pos = starSpr.transform.localPosition;
		pos.x = detalX;
		
		starSpr.transform.localPosition = pos;
		
		pos = backGroundSpr.transform.localPosition;
		pos.x = -detalX;

		backGroundSpr.transform.localPosition = pos;

	}
}
