using UnityEngine;

public class HandMover : MonoBehaviour {
	float deltaY = 0 ;
	Vector3 oriPos;
	public bool isUI;
	// Use this for initialization
	void Start () {
		SetPos(transform.position);
	}

	public void SetPos(Vector3 pos)
	{
		oriPos = pos;
		transform.position = pos;
	}
	// Update is called once per frame
	void Update () {
		if(isUI)
		{
		 transform.position = oriPos + new Vector3(0,Mathf.Cos(Time.time*5.0f)*0.05f,0);
		}
		else
		{
        transform.position = oriPos + new Vector3(0,Mathf.Cos(Time.time*5.0f)*30,0);
		}
	}
}
