/*
 * Empty component: its Start and Update hooks do nothing.
 */
using UnityEngine;

public class InGameTimer : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}
}
