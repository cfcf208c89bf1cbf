/*
 * Plays its particle effect each time Init is called.
 */
using UnityEngine;

public class TutorialPanel : MonoBehaviour
{
    public ParticleSystem overPar;
	
	// Use this for initialization
	void Start ()
	{
	    
	}
	
	public void Init() {        
	    overPar.Play();
	}
}
