/*
 * Stops all sounds, clears cached textures, starts loading the level named in LevelMgr
 * asynchronously, and mirrors its progress on a slider, showing it full once done.
 */
using UnityEngine;

public class Loading : MonoBehaviour
{


  private float  startTime;
  public UISlider progressBar;

    private AsyncOperation async;
  
	
	// Use this for initialization
	void Start ()
	{
        startTime = Time.time;
        
		SoundMgr.Instance.StopAllSound();

		LoadImgs.dicTexture.Clear();

        this.async = Application.LoadLevelAsync(LevelMgr.Instance.LevelToLoad);
	}
    void Update()
    {
        if (async.isDone)
        {
            progressBar.value = 1.0f;
        }
        else
        {
            progressBar.value = async.progress;
        }
    }
}
