/*
 * Shows the player's lives as a count label with a countdown to the next regained life, and
 * credits lives that have come back with time. Each enabled instance registers itself in the
 * static list. Update redraws when Live changes or, while below the maximum, on a frame counter.
 * UpdateLives works out regained lives from LiveUpdateTime in whole 20-minute periods, saves the
 * player and formats the countdown. The particle effect is restarted whenever at least one life is
 * left.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LiveInfosScript : MonoBehaviour
{
    public UILabel amountLabel;

    public GameObject liveMgr;
    private UISprite[] lives;
    public UILabel timeLabel;

    public ParticleSystem liveParticle;
    public static List<LiveInfosScript> list = new List<LiveInfosScript>();
    /// <summary>
    /// Length of one regain period in seconds: 20 × 60 = 1200.
    /// </summary>
    private static int cdTime = 20 * 60;
    private string time;

    private float offsetX;
    private float offsetY;

    private int liveAmount;
    private int frameCount;

    // Use this for initialization
    private void Start()
    {
        lives = liveMgr.GetComponentsInChildren<UISprite>();
        UpdateLives();
        offsetX = liveParticle.transform.localPosition.x - lives[0].transform.localPosition.x;
        offsetY = liveParticle.transform.localPosition.y - lives[0].transform.localPosition.y;
    }

    // Update is called once per frame
    private void Update()
    {
        int maxLiveAmount = Player.Instance.MaxLiveAmount;
        // The frame counter advances only when the count is unchanged, and a count of 10 triggers
        // a refresh only while below the maximum, so the countdown text keeps moving without a
        // redraw every frame.
        if (liveAmount != Player.Instance.Live || ++frameCount == 10 && liveAmount < maxLiveAmount)
        {
            Refresh();
            liveAmount = Player.Instance.Live;
            frameCount = 0;
        }

        if (liveParticle.isPaused || liveParticle.isStopped)
        {
            if (liveAmount > 0)
                liveParticle.Play();
        }
    }

    public UISprite GetLastRedLive()
    {
        for (int i = lives.Length - 1; i >= 0; i--)
        {
            if (lives[i].spriteName.Equals("live-red"))
                return lives[i];
        }
        return null;
    }

    public void Refresh()
    {
        for (int i = 0, length = list.Count; i < length; i++)
        {
            LiveInfosScript liveInfos = list[i];
            // Updates only this instance, and only while it is in the list, which holds it from
            // OnEnable to OnDisable.
            if (liveInfos == this)
            {
                liveInfos.UpdateLives();
            }
        }
    }

    private void UpdateLives()
    {
        Player player = Player.Instance;
        int live = Player.Instance.Live;
        int maxLiveAmount = player.MaxLiveAmount;
        amountLabel.text = live + "";
        if (live < maxLiveAmount)
        {
            TimeSpan timeSpan = DateTime.Now - player.LiveUpdateTime;
            int seconds = (int) timeSpan.TotalSeconds;
            int regained = seconds/cdTime;
            if (regained > 0)
            {
                int count = live;
                count += regained;
                if (count >= player.MaxLiveAmount)
                {
                    amountLabel.text = player.MaxLiveAmount + "";
                    player.AddLive(player.MaxLiveAmount - live);
                    timeLabel.gameObject.SetActive(false);
                }
                else
                {
                    player.AddLive(regained);
                }
                live = player.Live;
                // Below the maximum the timestamp moves forward by whole periods only, keeping the
                // partial period so the countdown carries on; at the maximum it resets to now.
                // Example: 2500 s elapsed from 2 of 5 lives credits 2 lives and moves the
                // timestamp 2400 s ahead.
                player.LiveUpdateTime = live < player.MaxLiveAmount ? player.LiveUpdateTime.AddSeconds(regained * cdTime) : DateTime.Now;
                player.GetPlayerDao().SaveData(player);
            }
            if (live < player.MaxLiveAmount)
            {
                int cdElapsed = seconds%cdTime;
                // Uses the elapsed time from before the credit, whose remainder equals the time
                // into the new period. Example: 2500 s gives cdElapsed 100, minutes 20 − 1 − 1 =
                // 18 and seconds 59 − 40 = 19, shown as 18:19.
                int secondsLeft = 59 - cdElapsed%60;
                string timeText = (cdTime/60 - cdElapsed/60 - 1) + ":" + (secondsLeft < 10 ? "0" + secondsLeft : secondsLeft + "");
                if (!timeText.Equals(time))
                {
                    timeLabel.text = timeText;
                    time = timeText;
                    timeLabel.enabled = false;
                    timeLabel.enabled = true;
                }
                timeLabel.gameObject.SetActive(true);
            }
        }
        else
        {
            timeLabel.gameObject.SetActive(false);
        }
    }

    private void OnEnable()
    {
        list.Add(this);
    }

    private void OnDisable()
    {
        list.Remove(this);
    }
}
