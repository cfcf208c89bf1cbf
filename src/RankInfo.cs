/*
 * Drives one row of the friend ranking list: name, score, medal or rank number, cannon image and
 * level, head picture, and a send-live button whose look follows a status code. RankInfoMgr gives
 * each row its PlayerFriend and MainScene before calling Refresh, and Refresh reads the module's
 * friendMode to choose between weekly and daily scores. SendLive and OpenPersonInfo put their DAO
 * calls in the processor's threadProcess and their UI changes in succProcess, and Update pumps the
 * processor every frame. Head pictures come from a file named after the player id, fetched through
 * the image server when that file is absent.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using MiniJSON;
using UnityEngine;

public class RankInfo : MonoBehaviour
{
    public UILabel nameLabel;
    public UILabel scoreLabel;
    public UITexture cannonTexture;
    public UILabel cannonLevelLabel;
    public UISprite medalSprite;
    public UILabel rankLabel;
    public UISprite bottomSprite;
    public UISprite background;
    public UISprite sendSprite;

    private MainSceneScript mainScene;

    private PlayerFriend playerFriend;
    /// <summary>
    /// One processor per row; its callbacks are replaced on each SendLive or OpenPersonInfo call.
    /// </summary>
    private NetThreadProcessor processor = new NetThreadProcessor();

    public UILabel noscoreLabel;
    public BoxCollider boxCollider;

    public SendLiveScript sendLive;

    public UILabel lastWeekScoreLabel;

    public UILabel timeLabel;

    public UITexture headImgTexture;

    // Use this for initialization
    private void Start()
    {
        Refresh();
    }

    // Update is called once per frame
    private void Update()
    {
        if (playerFriend != null)
        {
            // Twenty minutes after SendTime, a row in status 2 goes back to status 1 and its send
            // button reopens.
            if (playerFriend.LiveSendStatus == 2)
            {
                if ((DateTime.Now - playerFriend.SendTime).TotalMinutes >= 20)
                {
                    RefreshSendSprite(1);
                    sendLive.OpenSend();
                }
            }
        }
        processor.Process();
    }

    public void SetPlayerFriend(PlayerFriend playerFriend)
    {
        this.playerFriend = playerFriend;
    }

    public void SendLive()
    {
        // In status 3 the call does nothing.
        if (playerFriend.LiveSendStatus == 3)
        {
            return;
        }
        Player player = Player.Instance;
        processor.dialog = mainScene.dialog;
        processor.load = mainScene.load;
        processor.threadProcess = () =>
        {
            player.GetPlayerDao().SendLive(player, playerFriend.PlayerId);
        };
        processor.succProcess = () =>
        {
            // On the player's own row the same button toggles OpenLiveSend and shows status 4 or
            // 5. On anyone else's row it records the send time so that Update can reopen the
            // button after 20 minutes.
            if (!playerFriend.PlayerId.Equals(Player.Instance.Id))
            {
                playerFriend.LiveSendStatus = 2;
                playerFriend.SendTime = DateTime.Now;
                sendLive.Refresh(playerFriend.LiveSendStatus);
                sendLive.CloseSend();
            }
            else
            {
                player.OpenLiveSend = !player.OpenLiveSend;
                playerFriend.LiveSendStatus = player.OpenLiveSend ? 4 : 5;
                sendLive.Refresh(playerFriend.LiveSendStatus);
            }
        };
        processor.OpenLoadAndStartThread();
    }

    public void OpenPersonInfo()
    {
        Player player = Player.Instance;
        // The own row opens role info by id directly; other players are queried first.
        if (player.Id.Equals(playerFriend.PlayerId))
        {
            mainScene.OpenRoleInfo(playerFriend.PlayerId);
        }
        else
        {
            processor.dialog = mainScene.dialog;
            processor.load = mainScene.load;
            // Captured by both lambdas, so the value set in threadProcess is the one succProcess
            // passes on.
            PlayerInfo playerInfo = null;
            processor.threadProcess = () =>
            {
                playerInfo = player.GetPlayerDao().QueryPlayerInfo(player, playerFriend.PlayerId);
            };
            processor.succProcess = () =>
            {
                mainScene.roleModuleScript.playerInfo = playerInfo;
                mainScene.OpenRoleInfo(playerInfo);
            };
            processor.OpenLoadAndStartThread();
        }
    }

    public MainSceneScript MainScene
    {
        get { return mainScene; }
        set { mainScene = value; }
    }

    public void RefreshSendSprite(int status)
    {
        // Maps 1 to 5 to the sprites named below, and any other value keeps "livesend-send". The
        // status is also written back to the friend, so the later checks in Update and SendLive
        // see it.
        string spriteName = "livesend-send";
        switch (status)
        {
            case 1:
                spriteName = "livesend-send";
                break;
            case 2:
                spriteName = "livesend-ok";
                break;
            case 3:
                spriteName = "livesend-forbit";
                break;
            case 4:
                spriteName = "livesend-on";
                break;
            case 5:
                spriteName = "livesend-off";
                break;
        }
        playerFriend.LiveSendStatus = status;
        sendSprite.spriteName = spriteName;
        sendLive.RefreshSendBoxCllider(status);
    }

    public void Refresh()
    {
        if (playerFriend != null)
        {
            nameLabel.text = playerFriend.Name;
            // "#,###" prints 1234567 as 1,234,567 but prints 0 as an empty string, which is why
            // zero scores hide this label and show another one.
            scoreLabel.text = playerFriend.Score.ToString("#,###");
            FriendMode friendMode = mainScene.mainModuleScript.friendMode;
            // Friend mode shows the weekly Score, falling back to last week's score or the
            // no-score label when it is zero; the other mode shows DailyScore instead.
            if (friendMode == FriendMode.PlayerFriend)
            {
                if (playerFriend.Score == 0)
                {
                    scoreLabel.gameObject.SetActive(false);
                    noscoreLabel.gameObject.SetActive(false);
                    lastWeekScoreLabel.gameObject.SetActive(false);
                    if (playerFriend.LastWeekScore == 0)
                    {
                        noscoreLabel.gameObject.SetActive(true);
                    }
                    else
                    {
                        lastWeekScoreLabel.gameObject.SetActive(true);
                        lastWeekScoreLabel.text = "上周得分: " + playerFriend.LastWeekScore.ToString("#,###");
                    }
                }
                else
                {
                    scoreLabel.gameObject.SetActive(true);
                    noscoreLabel.gameObject.SetActive(false);
                    lastWeekScoreLabel.gameObject.SetActive(false);
                }
            }
            else
            {
                scoreLabel.text = playerFriend.DailyScore.ToString("#,###");
                lastWeekScoreLabel.gameObject.SetActive(false);
                noscoreLabel.gameObject.SetActive(false);
                if (playerFriend.DailyScore == 0)
                {
                    noscoreLabel.gameObject.SetActive(true);
                    scoreLabel.gameObject.SetActive(false);
                }
            }
            // Ranks 1 to 3 use a medal sprite named from the rank, so rank 2 gives "medals-2";
            // larger ranks show the number.
            if (playerFriend.Rank > 3)
            {
                rankLabel.text = playerFriend.Rank + "";
                medalSprite.gameObject.SetActive(false);
                rankLabel.gameObject.SetActive(true);
            }
            else
            {
                medalSprite.gameObject.SetActive(true);
                medalSprite.spriteName = "medals-" + playerFriend.Rank;
                rankLabel.gameObject.SetActive(false);
            }
            Player player= Player.Instance;
            cannonTexture.gameObject.SetActive(true);
			// Cannon art is read from persistentDataPath as cannon-rank-<CannonId>.png.
			LoadImgs.LoadPersistentDataPathImg("cannon-rank-"+playerFriend.CannonId, Application.persistentDataPath+"/"+"cannon-rank-"+playerFriend.CannonId+".png", cannonTexture);
            cannonLevelLabel.text = "LV." + playerFriend.CannonLevel;
            if (friendMode == FriendMode.PlayerFriend)
            {
                sendSprite.gameObject.SetActive(true);
            }
            else
            {
                sendSprite.gameObject.SetActive(false);
            }
            // The player's own row gets the yellow bottom, and its status comes from OpenLiveSend
            // instead of the friend's stored status.
            if (playerFriend.PlayerId.Equals(player.Id))
            {
                RefreshSendSprite(player.OpenLiveSend ? 4 : 5);
                bottomSprite.spriteName = "bottom-yellow";
            }
            else
            {
                bottomSprite.spriteName = "bottom";
                RefreshSendSprite(playerFriend.LiveSendStatus);
            }
			LoadHeadImg ();
        }
    }
    /// <summary>
    /// Shows or hides the row's main widgets and its collider together, so unused rows neither
    /// display nor take taps.
    /// </summary>
    public void SetViewStatus(bool visible)
    {
        nameLabel.gameObject.SetActive(visible);
        scoreLabel.gameObject.SetActive(visible);
        cannonTexture.gameObject.SetActive(visible);
        cannonLevelLabel.gameObject.SetActive(visible);
        medalSprite.gameObject.SetActive(visible);
        rankLabel.gameObject.SetActive(visible);
        bottomSprite.gameObject.SetActive(visible);
        background.gameObject.SetActive(visible);
        sendSprite.gameObject.SetActive(visible);
        noscoreLabel.gameObject.SetActive(visible);
        boxCollider.enabled = visible;
    }

    private void LoadHeadImg()
    {
        //获取本地的
        string path = Application.persistentDataPath + "/" + playerFriend.PlayerId;
        //获取远程的
		string url = "http://"+Player.Instance.imgserverIp+":"+ Player.Instance.imgserverPort+ "/project-imgserver/img?ids=" + playerFriend.PlayerId;
        // The cached picture is a file named only by the player id; if it is missing, the image
        // server is asked for its URL.
        if (!File.Exists(path))
        {
            if (!string.IsNullOrEmpty(url) && url.Length > 1)
            {
                StartCoroutine(DownloadHeadImg(url));
            }
            else
            {
                headImgTexture.mainTexture = (Texture2D) Resources.Load("DefaultImgs/head");
            }
        }
        else
        {
			LoadImgs.LoadLocalHeadImg(path, headImgTexture);
        }
    }

	 
    /// <summary>
    /// Decodes the file bytes into a texture; LoadImage replaces the 60×60 placeholder size with
    /// the image's own size, and any read or decode error is only logged.
    /// </summary>
    private void LoadLocalHeadImg(string path)
    {
        try
        {
            byte[] bytes;
            Texture2D t2d = new Texture2D(60, 60);
            bytes = File.ReadAllBytes(path);
            t2d.LoadImage(bytes);
            headImgTexture.mainTexture = t2d;
        }
        catch (Exception e)
        {
            Debug.Log(e);
        }
    }
    /// <summary>
    /// Fetches JSON from the image server, expecting an object whose values are picture URLs. Each
    /// non-empty value is downloaded, saved under the player id, converted from GIF to PNG when
    /// needed, and then the row is refreshed.
    /// </summary>
    private IEnumerator DownloadHeadImg(string url)
    {
        WWW wJson = null;
        try
        {
            wJson = new WWW(url);
        }
        catch
        {
            wJson = null;
        }
        if (wJson == null)
        {
            Debug.Log("地址有错");
        }
        yield return wJson;
        // A failed JSON request falls back to the default head.
        if (wJson.error != null)
        {
            headImgTexture.mainTexture = (Texture2D) Resources.Load("DefaultImgs/head");
            Debug.Log(wJson.error);
            wJson.Dispose();
            yield break;
        }
        bool notHasHeadImg = true;
        Dictionary<string, object> dicJson = Json.Deserialize(wJson.text) as Dictionary<string, object>;
        wJson.Dispose();
        // An empty object leaves notHasHeadImg true and ends with the default head; an empty value
        // sets the default head for that entry.
        foreach (KeyValuePair<string, object> entry in dicJson)
        {
            notHasHeadImg = false;
            if (!String.IsNullOrEmpty(entry.Value.ToString()))
            {
                WWW img = null;
                try
                {
                    img = new WWW(entry.Value.ToString());
                }
                catch
                {
                    img = null;
                }
                if (img == null)
                {
                    Debug.Log("下载出错");
                }
                yield return img;
                // A failed picture download only logs and stops, leaving the texture as it was.
                if (img.error != null)
                {
                    Debug.Log(img.error);
                    img.Dispose();
                    yield break;
                }
                File.WriteAllBytes(Application.persistentDataPath + "/" + playerFriend.PlayerId, img.bytes);
                if (LoadImgs.CheckGifFile(Application.persistentDataPath + "/" + playerFriend.PlayerId))
                {
                    FileTool.GifConvertPNG(Application.persistentDataPath + "/" + playerFriend.PlayerId);
                }

                Debug.Log("下载完成");

                // Refresh runs LoadHeadImg again, which now finds the saved file and loads it
                // locally instead of downloading it.
                if (img.isDone)
                    Refresh();
                img.Dispose();
            }
            else
            {
                headImgTexture.mainTexture = (Texture2D) Resources.Load("DefaultImgs/head");
            }
        }
        if (notHasHeadImg)
        {
            headImgTexture.mainTexture = (Texture2D) Resources.Load("DefaultImgs/head");
        }
    }
}
