/*
 * Fades the sprite's alpha between 0 and 1 and back, about half a second each way.
 */
using UnityEngine;

public class Blinker : MonoBehaviour {
	public UISprite spr;
	
	float alpha;
	bool isAdd = true;
	
	void Start () {
		this.alpha = 0;
		this.isAdd = true;	
	}
	
	// Update is called once per frame
	void Update () {
		// An overshoot past 1 or below 0 is clamped on the next frame, which also flips direction.
		if (isAdd)
		{
			if (this.alpha < 1)
				this.alpha += Time.deltaTime * 2;
			else
			{
				this.alpha = 1;
				this.isAdd = false;
			}
		}
		
		else
		{
			if (this.alpha > 0)
				this.alpha -= Time.deltaTime * 2;
			else
			{
				this.alpha = 0;
				this.isAdd = true;
			}
		}
		
		
		spr.alpha = this.alpha;
	}
}
