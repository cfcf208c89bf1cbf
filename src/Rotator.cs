using UnityEngine;

public class Rotator : MonoBehaviour {

	public Transform t;
	public float speed = 20f;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		t.Rotate(Vector3.forward, Time.deltaTime * speed);
	}
}
