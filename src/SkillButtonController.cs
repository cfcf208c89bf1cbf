/*
 * Unity component that keeps inspector references to three skill button GameObjects.
 */
using UnityEngine;

public class SkillButtonController : MonoBehaviour
{
    public GameObject ForzenButtonObj;

    public GameObject FireButtonObj;

    public GameObject AjustButtonObj;
	
	public void SetButton()
    {
        
    }

	// Update is called once per frame
	void Update ()
	{
		
	}
}
