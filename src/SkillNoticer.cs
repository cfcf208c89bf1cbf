/*
 * A MonoBehaviour whose Start and Update callbacks do no work.
 */
using UnityEngine;

public class SkillNoticer : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
}
