/*
 * Restores and toggles the music and sound settings, and logs the user out. Preferences store 1
 * for on and 0 for off, but the music and sound fields hold the opposite value. Each button reads
 * its field to decide which way to flip, then saves the new preference and updates SoundMgr.
 */
using UnityEngine;

/**
 *  控制游戏中音乐音效的开启于关闭
 */
public class SettingButtonControll : MonoBehaviour
{
	
	
	public GameObject MusicContent1;
	public GameObject MusicContent2;
	
	public	GameObject	SoundContent1;
	public GameObject SoundContent2;
	
	private float	gift;
	private float music;
	private float sound;
	
	
	// Use this for initialization
	void Start ()
	{
		
		Debug.Log("Start");
		// With no saved key, music shows as on and the field is 0.
		if(PlayerPrefs.HasKey("Music"))
		{
			music = PlayerPrefs.GetFloat("Music");
			// A saved 1 means on: the on content is shown and the field becomes 0, so the next
			// press turns music off.
			if(music == 1)
			{
				MusicContent1.gameObject.SetActive(true);
				MusicContent2.gameObject.SetActive(false);
				music = 0;
				SoundMgr.Instance.SetMusicOn(true);
			}
			else
			{
				MusicContent1.gameObject.SetActive(false);
				MusicContent2.gameObject.SetActive(true);
				music = 1;
				SoundMgr.Instance.SetMusicOn(false);
			}
		}
		else
		{
			music = 0;
			MusicContent1.gameObject.SetActive(true);
			MusicContent2.gameObject.SetActive(false);
		}
		
		if(PlayerPrefs.HasKey("Sound"))
		{
			sound = PlayerPrefs.GetFloat("Sound");
			if(sound == 1)
			{
				SoundContent1.gameObject.SetActive(true);
				SoundContent2.gameObject.SetActive(false);
				sound = 0;
			}
			else
			{
				SoundContent1.gameObject.SetActive(false);
				SoundContent2.gameObject.SetActive(true);
				sound = 1;
				SoundMgr.Instance.SetAudioOn(false);
			}
		}
		else
		{
			sound = 0;
			SoundContent1.gameObject.SetActive(true);
			SoundContent2.gameObject.SetActive(false);
		}
		
		
		
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	

	
	/// <summary>
	/// Example: with music on, the field is 0, so a press shows the off content, saves 0, mutes the
	/// music and sets the field to 1.
	/// </summary>
	public void MusicButton()
	{
		if(music == 1)
		{
			MusicContent1.gameObject.SetActive(true);
			MusicContent2.gameObject.SetActive(false);
			PlayerPrefs.SetFloat("Music",1);
			SoundMgr.Instance.SetMusicOn(true);
			music = 0;
		}
		else
		{
			MusicContent1.gameObject.SetActive(false);
			MusicContent2.gameObject.SetActive(true);
			PlayerPrefs.SetFloat("Music",0);
			SoundMgr.Instance.SetMusicOn(false);
			music = 1;
		}
	}
	
	
	/// <summary>
	/// Mirrors MusicButton for sound effects, using the Sound key and SetAudioOn.
	/// </summary>
	public void SoundButton()
	{
		if(sound == 1)
		{
			SoundContent1.gameObject.SetActive(true);
			SoundContent2.gameObject.SetActive(false);
			PlayerPrefs.SetFloat("Sound",1);
			sound = 0;
			SoundMgr.Instance.SetAudioOn(true);
		}
		else
		{
			SoundContent1.gameObject.SetActive(false);
			SoundContent2.gameObject.SetActive(true);
			PlayerPrefs.SetFloat("Sound",0);
			sound = 1;
			SoundMgr.Instance.SetAudioOn(false);
		}
	}
	
	/// <summary>
	/// Clears the player, the network state, the heartbeat and the static ranking caches, including
	/// isShowed, so the ranking screen runs again for the next user. It then loads the login scene
	/// and deletes the stored login keys.
	/// </summary>
	public void ChangeUser()
	{
		Player.Instance.Clear ();
		NetworkCommunicationMgr.INSTANCE.Clear ();
		HeartBeatThread.INSTANCE.Stop();
		ScoreRankInfoMgr.playerRankInfos = null;
		ScoreRankInfoMgr.isShowed = false;
		RankInfoMgr.playerFriendsInfo = null;
		LevelMgr.Instance.logoutEnter = true;
		LevelMgr.Instance.LoadLevelByLoading ("LoginScene");
		PlayerPrefs.DeleteKey ("openid");
		PlayerPrefs.DeleteKey ("access_token");
		PlayerPrefs.DeleteKey ("pay_token");
		PlayerPrefs.DeleteKey ("pf");
		PlayerPrefs.DeleteKey ("pfkey");
		AndroidUtil.logout ();
	}
}
