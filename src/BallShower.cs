/*
 * Shows ball sprites for a list of kinds and marks the current one with a ring and a 1.3x scale.
 * SetUp fills the slots and starts at the first ball, and each AddIndex hides the current ball and
 * moves the ring on. A "ShowBallHand" message toggles the hand object.
 */
using UnityEngine;
using System.Collections.Generic;

public class BallShower : MonoBehaviour {
	public UISprite[] balls;
	public UISprite ring;
	public GameObject hand;
	int index = 0;
	int numBalls = 0;

	// Use this for initialization
	void Start () {
		Debug.Log("ShowBallHand<<Started");
		Messenger<bool>.AddListener("ShowBallHand",ShowHand);
		ShowHand(false);
	}

	void OnDestroy()
	{
		Debug.Log("ShowBallHand<<Removed");
		Messenger<bool>.RemoveListener("ShowBallHand",ShowHand);
	}

	void ShowHand(bool _isShow)
	{
		hand.SetActive(_isShow);
	}
	public void SetUp(List<int> _kindList)
	{
		for(int i = 0 ;i<balls.GetLength(0);i++)
		{
			if(i<_kindList.Count)
			{			balls[i].transform.localScale = Vector3.one;

				balls[i].gameObject.SetActive(true);
				balls[i].spriteName = "b" + _kindList[i];
			}
		else
		{
			balls[i].gameObject.SetActive(false);
		}
		}
		index = 0;
		numBalls = _kindList.Count;
		SetRing();
	}
	void SetRing()
	{
		ring.gameObject.SetActive(true);
		ring.transform.position = balls[index].transform.position;
		balls[index].transform.localScale = Vector3.one*1.3f;
	}
	public void AddIndex()
	{
		balls[index].gameObject.SetActive(false);
		// Stops at the last filled slot or the last array slot, whichever comes first: with three
		// balls, index 2 hides the ring and stays put.
		if( index >= balls.GetLength(0) - 1 || index >= numBalls - 1)
		{			ring.gameObject.SetActive(false);
			return;
		}
		index++;
		SetRing();
	}
}
