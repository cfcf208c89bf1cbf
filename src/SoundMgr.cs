/*
 * Keeps two named sets of AudioSource children, one for sound effects and one for music. Each name
 * is loaded once from Resources under newSound/ and kept only when its clip exists. PlaySound
 * tries effects first and falls back to music, skips a category that is switched off, and applies
 * that category's volume. Awake restores the on/off state from the Music and Sound player prefs.
 * Turning effects off also stops them and sets NGUI's sound volume to 0.
 */
using System.Collections.Generic;
using UnityEngine;

public class SoundMgr : Singleton<SoundMgr>
{
    private Dictionary<string, AudioSource> myAudioDic = new Dictionary<string, AudioSource>();

    private Dictionary<string, AudioSource> myMusicDic = new Dictionary<string, AudioSource>();
    
    private bool audio = true;
    private bool music = true;

    private float audioVol = 1f;
    private float musicVol = 1f;

    public static SoundMgr Instance
    {
        get { return mInstance; }
        set { mInstance = value; }
    }

    public void StopAllSound()
    {
        foreach (KeyValuePair<string,AudioSource> kvp in myMusicDic)
        {
            kvp.Value.Stop();
        }
        foreach (KeyValuePair<string, AudioSource> kvp in myAudioDic)
        {
            kvp.Value.Stop();
        }
    }
    

    void Awake()
    {
        // A stored Music value of 1 turns music on; any other value turns it off.
        if (PlayerPrefs.HasKey("Music"))
        {
            float musicValue = PlayerPrefs.GetFloat("Music");
            if (musicValue == 1)
            {
                Instance.SetMusicOn(true);
            }
            else
            {
                Instance.SetMusicOn(false);
            }
        }

        if (PlayerPrefs.HasKey("Sound"))
        {//用来判断是否播放音效
            float audioValue = PlayerPrefs.GetFloat("Sound");
            // For Sound, 1 leaves effects on as they start; any other value switches effects off.
            if (audioValue == 1)
            {
                audioValue = 0;
            }
            else
            {
                Instance.SetAudioOn(false);
            }
        }
    }
    

    public void LoadMusic(string name)
    {
        // Names already in the set are skipped. A clip that fails to load leaves the name out of
        // the set, so PlaySound ignores that name.
        if (!myMusicDic.ContainsKey(name))
        {
            GameObject audioObject = new GameObject("Audio:" + name);
            audioObject.transform.parent = transform;

            AudioSource source = audioObject.AddComponent<AudioSource>();
            source.clip = Resources.Load("newSound/" + name) as AudioClip;
            if (source.clip != null)
                myMusicDic.Add(name, source);

        }
    }

    public void LoadSound(string name)
    {
        if (!myAudioDic.ContainsKey(name))
        {
            GameObject audioObject = new GameObject("Audio:" + name);
            audioObject.transform.parent = transform;

            AudioSource source = audioObject.AddComponent<AudioSource>();
            source.clip = Resources.Load("newSound/" + name) as AudioClip;
            if (source.clip != null)
                myAudioDic.Add(name, source);

        }
    }

    /// <summary>
    /// When effects are off, or the name is not in the effects set, the music set is checked for
    /// the same name.
    /// </summary>
    public void PlaySound(string name, bool loop = false)
    {
        if(myAudioDic.ContainsKey(name) && audio)
        {
            myAudioDic[name].Play();
            myAudioDic[name].loop = loop;
            myAudioDic[name].volume = audioVol;
        }
        else if (myMusicDic.ContainsKey(name) && music)
        {
            myMusicDic[name].Play();
            myMusicDic[name].loop = loop;
            myMusicDic[name].volume = musicVol;
        }
    }

    public void StopSound(string name)
    {
        if (myAudioDic.ContainsKey(name))
        {
            myAudioDic[name].Stop();
        }
        else if (myMusicDic.ContainsKey(name))
        {
            myMusicDic[name].Stop();
        }
    }

    /// <summary>
    /// Scales the requested volume by the category volume, so a switched-off category stays silent:
    /// 0.5 gives 0.5 with effects on and 0 with them off.
    /// </summary>
    public void SetVol(string name, float vol)
    {
        if (myAudioDic.ContainsKey(name))
        {
            myAudioDic[name].volume = vol*audioVol;
        }
        else if (myMusicDic.ContainsKey(name))
        {
            myMusicDic[name].volume = vol*musicVol;
        }
    }

    /// <summary>
    /// Music sources are only muted here, not stopped.
    /// </summary>
    public void SetMusicOn(bool _on)
    {
        music = _on;
        musicVol = music ? 1 : 0;
        foreach (KeyValuePair<string, AudioSource> item in myMusicDic)
        {
            item.Value.volume = musicVol;
        }
    }

    public void SetAudioOn(bool _on)
    {
        audio = _on;
        audioVol = audio ? 1 : 0;
        // Only switching off changes existing sources. Switching on leaves their volume at 0 until
        // the next PlaySound sets it back to 1.
        if (!audio)
        {
            foreach (KeyValuePair<string, AudioSource> item in myAudioDic)
            {
                item.Value.Stop();
                item.Value.volume = audioVol;
            }
            NGUITools.soundVolume = 0;
        }
        else
        {
            NGUITools.soundVolume = 1;
        }
    }
}
