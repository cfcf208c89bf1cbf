using UnityEngine;

public class LevelChooseScene : MonoBehaviour
{
	// Use this for initialization
	void  Start ()
	{
	}
	
	// Update is called once per frame
	void  Update ()
	{
	}
	
	public void  BackMenuScene()
	{
        Application.LoadLevel("MENU");
	}

	public void  BackChapterChooseScene()
	{
        Application.LoadLevel("ChapterChooseScene");
    }
}
