/*
 * Login screen controller that takes the player from platform or device login, through
 * authentication on the login server, to loading the player on the game server. Each step sets the
 * delegates of one shared NetThreadProcessor and calls OpenLoadAndStartThread, and Update polls
 * that processor every frame. Each connect step returns false while a connection is being opened,
 * and its success callback re-enters the step that called it. The chain runs auth, then an
 * optional data-sync prompt, then game-server login, then succProcess, which shows the enter
 * button. responseAuthCmd carries the auth reply between these steps.
 */
using System;
using System.Threading;
using UnityEngine;
using Vallatix.Definition;


public class LoginServer : MonoBehaviour {
	/// <summary>
	/// Last auth reply: Auth writes it, and the sync prompt, ConnectGameServer and succProcess read
	/// it. Start clears it so that each visit to this screen authenticates again.
	/// </summary>
	private ResponseMsgProto.ResponseAuthCmd responseAuthCmd;
	public UIInput input;			//用户名输入框

	public BoxCollider boxCollider;

	public Dialog dialog;
	public Dialog loginTipDialog;
	public Load load;	
	
	public UIButton QQButton;		//QQ登录
	public UIButton DeviceButton;	//设备登录
	
	private bool isSucc;
	private bool closeLoad;

	public LoginDialog loginDialog;
	
	public UILabel tipLabel;
	private string id;
	/// <summary>
	/// One processor shared by every step. Each step overwrites its delegates before starting it,
	/// so only the callbacks of the latest step are live.
	/// </summary>
	private NetThreadProcessor processor = new NetThreadProcessor();

	public EnterButton enterButton;

	public UILabel scaleLabel;
	
	private bool isNeedInvokeLogin;
	
	public UIButton moreGameButton;
	
	// Use this for initialization
	void Start () {
		Debug.Log("zuma LoginServer start");
		SoundMgr.Instance.LoadMusic("m3");
		SoundMgr.Instance.PlaySound("m3", true);

	    //some initializations
	    scaleLabel.gameObject.SetActive(false);
		Player player = Player.Instance;
		// Running in the editor turns on test mode, where Auth uses the name typed into the input
		// box instead of a platform account.
		if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
		{
			player.testMode = true;
		}
		ResourcesMgr resourcesMgr = ResourcesMgr.Instance;
		LevelMgr levelMgr = LevelMgr.Instance;
		
		boxCollider.gameObject.SetActive(false);		//点击确认按钮的盖子禁用
		
		loginDialog.gameObject.SetActive(false);		//设备登录界面
		enterButton.gameObject.SetActive(true);
		
		responseAuthCmd = null;										//登录信息置空
		//登出注销登录
		LevelMgr.Instance.logoutEnter = true;
		
		moreGameButton.gameObject.SetActive(true);		//设置更多游戏入口
	}
	
	// Update is called once per frame
	void Update () {
		processor.Process();
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			ShowQuitDailog();
		}
	}
	
	private void ShowQuitDailog()
	{
		AndroidUtil.Quit();
	}
	
	public void AndroidAutoAuth()
	{
		loginDialog.gameObject.SetActive(false);
		Player player = Player.Instance;
		// Stored credentials are reused only if the platform id is non-blank, both tokens exist
		// and the screen was not entered by logout. Otherwise device login authenticates directly,
		// and platform login is requested after 0.5 s.
		if (player.PlatformId != null && !player.PlatformId.Trim().Equals(string.Empty) && player.AccessToken != null
			&& player.PayToken != null && !LevelMgr.Instance.logoutEnter)
		{
			ConnectLoginServerAndAuth();
		}
		else
		{
		 	if (!player.useDevice)
            {
                Invoke("InvokeAndroidAuth", 0.5f);
            }
            else
            {
                ConnectLoginServerAndAuth();
            }
		}
		
	}
	
	public void IOSAutoAuth()
	{
		loginDialog.gameObject.SetActive(false); 	
		Player player = Player.Instance;
		// Same decision as the Android path, but without the pay-token check and with a 0.1 s
		// delay.
		if (player.PlatformId != null && !player.PlatformId.Trim().Equals(string.Empty) && player.AccessToken != null
			&& !LevelMgr.Instance.logoutEnter)
		{
			ConnectLoginServerAndAuth();
		}
		else
		{
		 	if (!player.useDevice)
            {
			    Invoke("InvokeIOSAuth", 0.1f);
            }
            else
            {
                ConnectLoginServerAndAuth();
            }
		}
		
	}
	
	private void InvokeAndroidAuth()
	{
		try
		{
			// In test mode the device-login dialog with the name input is shown instead of
			// starting platform login.
			if (Player.Instance.testMode)
			{
				loginDialog.gameObject.SetActive(true);
			}
			else
			{
				AndroidUtil.Login();
			}
		}
		catch (Exception)
		{}
	}
	
	private void InvokeIOSAuth()
	{
	}
	
	/// <summary>
	/// 连接登录服
	/// </summary>
	public void ConnectLoginServerAndAuth()
	{
		// When not connected yet, ConnectLoginServer starts the connection and calls this method
		// again on success, so the steps below run only once connected.
		if (!ConnectLoginServer())
		{
			return;
		}
		tipLabel.gameObject.SetActive(true);	
		//认证开始
		processor.dialog = dialog;
		processor.load = load;
		tipLabel.gameObject.SetActive(true);
		boxCollider.gameObject.SetActive(false);
		QQButton.gameObject.SetActive(false);
		DeviceButton.gameObject.SetActive(false);
		
		//进度条加载
		processor.dialogProcess = delegate()
		{
			return;
		};		
		processor.threadProcess = delegate()
		{
			Auth();
		};
		processor.succProcess = delegate()
		{
			//数据没有合并
			if (responseAuthCmd.need_sync)
			{
				loginTipDialog.Open("检测到当前机器使用过游客帐号登录，且您QQ帐号未登录过游戏，继续登录会将游客游戏记录同步到您QQ帐号。", delegate()
					{
						Player.Instance.synData = true;
						Player.Instance.deviceId = SystemInfo.deviceUniqueIdentifier;
						Debug.Log("zuma deviceId: " + Player.Instance.deviceId );
						ConnectGameServerAndLogin();
					},delegate()
					{
						Player.Instance.synData = false;
						return;
					}
				);
			}
			else
			{
				ConnectGameServerAndLogin();
				
			}
		};
		processor.OpenLoadAndStartThread();
		
	}
	/// <summary>
	/// 连接登录服务器
	/// </summary>
	/// <returns></returns>
	private bool ConnectLoginServer()
	{
		NetworkCommunication network = NetworkCommunicationMgr.INSTANCE.GetNetworkCommunication(SERVER.LoginServer);

		// Returns true only when already connected. Otherwise it starts connecting and returns
		// false, and its success callback re-enters ConnectLoginServerAndAuth.
		if (network.IsConnect())
		{
			return true;
		}
		processor.load = load;
		processor.dialog = dialog;
		// Retry in the error dialog calls this method again to reconnect; cancel hides the tip
		// label.
		processor.dialogProcess = delegate()
		{
			ConnectLoginServer();
		};
		processor.dialogNetProcess = delegate()
		{
			processor.dialogProcess();
		};
		processor.dialogCancelProcess = delegate()
		{
			tipLabel.gameObject.SetActive(false);
		};
		processor.dialogNetCancelProcess = delegate()
		{
			processor.dialogCancelProcess();
		};

		processor.threadProcess = delegate()
		{
			network.ConnectAndStartThread(ResourcesMgr.Instance.ServerIP, ResourcesMgr.Instance.ServerPort);
		};
		processor.succProcess = delegate()
		{
			ConnectLoginServerAndAuth();
		};
		processor.OpenLoadAndStartThread();
		return false;
	}
	

	/// <summary>
	/// 认证
	/// </summary>
	private void Auth()
	{
		int autoTime = 1;
		Player player = Player.Instance;
		// An earlier successful reply short-circuits, so rerunning this step after success does
		// not authenticate again.
		if (responseAuthCmd!= null && responseAuthCmd.auth_succ)
		{
			return;
		}
		 
		//TEST
		if (player.testMode)
		{
			string name = input.label.text;
			player.Id = name;
			player.PlatformId = name;
			player.Name = name;
			player.AccessToken = "test";
		}

		//第一次认证
        AuthOnce();
		// The server asking for a new token ends authentication: it only sets isNeedInvokeLogin
		// and returns without throwing.
		if (responseAuthCmd.need_new_token)
		{
			isNeedInvokeLogin = true;
			return;
		}

		//加载中则每秒重新认证一次，最多10次
		while ((responseAuthCmd == null || responseAuthCmd.loading) && autoTime <= 10)
		{
			if (responseAuthCmd != null)
			{
				Thread.Sleep(1000);
				//认证
				AuthOnce();
				if (responseAuthCmd.need_new_token)
				{
					isNeedInvokeLogin = true;
					return;
				}
				autoTime++;
			}
        }
		
		// A reply that is still loading or rejected after the retries becomes error 2001, thrown
		// for the processor to report.
		if (!responseAuthCmd.auth_succ)
		{
			throw new ResponseException(2001, string.Empty);
		}
	}
	
	/// <summary>
	/// 认证
	/// </summary>
	private void AuthOnce()
	{
		Player player = Player.Instance;
		// Each call replaces the stored reply, so later checks always see the newest one.
		responseAuthCmd = (ResponseMsgProto.ResponseAuthCmd)player.GetPlayerDao().Auth(player);
		//2.0需要重新认证
		if(responseAuthCmd.need_new_token)
		{
			return;
		}
		//认证成功
		if (responseAuthCmd.auth_succ)
		{
			// On success the auth result and the image and pay server addresses are kept on the
			// player. The login server connection is then closed, since later steps use the game
			// server.
			player.Auth = responseAuthCmd.auth;
			NetworkCommunication network = NetworkCommunicationMgr.INSTANCE.GetNetworkCommunication(SERVER.LoginServer);
			network.CloseConnectAndThread();
			player.imgserverIp = responseAuthCmd.imgserver_ip;
            player.imgserverPort = responseAuthCmd.imgserver_port;
            player.payserverIp = responseAuthCmd.payserver_ip;
            player.payserverPort = responseAuthCmd.payserver_port;
		}		
	}
	
	private void ConnectGameServerAndLogin()
	{
		if (!ConnectGameServer())
		{
			return;
		}
		
		// Retry and cancel do nothing for this step, unless Login replaces dialogProcess when
		// friend loading fails.
		processor.dialogProcess = delegate()
		{			
		};
		processor.dialogCancelProcess = delegate()
		{
		};
		processor.dialogNetProcess = delegate()
		{
			processor.dialogProcess();
		};
		processor.dialogNetCancelProcess = delegate()
		{
			processor.dialogCancelProcess();
		
		};
		
		processor.threadProcess = delegate()
		{
			Login();
		};
		processor.succProcess = delegate()
		{
			succProcess();
		};
		processor.OpenLoadAndStartThread();		
	}
	
	private bool ConnectGameServer()
	{
		NetworkCommunication network = NetworkCommunicationMgr.INSTANCE.GetNetworkCommunication(SERVER.GameServer);
		if (network.IsConnect())
		{
			return true;
		}
		
		processor.load = load;
		processor.dialog = dialog;
		// Retry in the error dialog reconnects by calling this method again.
		processor.dialogProcess = delegate()
		{			
			ConnectGameServer();
		};
		processor.dialogCancelProcess = delegate()
		{
		};
		processor.dialogNetProcess = delegate()
		{
			processor.dialogProcess();
		};
		processor.dialogNetCancelProcess = delegate()
		{
			processor.dialogCancelProcess();
		};
		
		processor.threadProcess = delegate()
		{
			// The address comes from the auth reply, so this step needs a completed Auth first.
			network.ConnectAndStartThread(responseAuthCmd.gameserver_ip, responseAuthCmd.gameserver_port);
		};
		processor.succProcess = delegate()
		{
			ConnectGameServerAndLogin();
		};
		processor.OpenLoadAndStartThread();
		return false;
	}
	
	private void succProcess()
	{
		// The enter button and the click collider appear only when auth succeeded; DCAccount
		// receives the player id and level outside test mode either way.
		if(responseAuthCmd.auth_succ)
		{
			loginDialog.gameObject.SetActive(false);
			tipLabel.gameObject.SetActive(false);
			scaleLabel.gameObject.SetActive(true);
			QQButton.gameObject.SetActive(false);
			DeviceButton.gameObject.SetActive(false);
			boxCollider.gameObject.SetActive(true);
			enterButton.gameObject.SetActive(true);
		}
		if (!Player.Instance.testMode)
		{
			DCAccount.login(Player.Instance.Id);
			DCAccount.setLevel(Player.Instance.Level);       
		}
	}
	
	/// <summary>
	/// 登录服务器
	/// </summary>
	private void Login()
	{
		Player player = Player.Instance;
		//第一次登录加载玩家信息
		if (!player.Init)
		{
            PlayerProto.PlayerMsg playerMsg = (PlayerProto.PlayerMsg)player.GetPlayerDao().Login(player);
			player.Id = playerMsg.player_id;					
			player.Name = playerMsg.name;
			player.Exp = playerMsg.exp;
			// Lives are added to the current count rather than assigned.
			player.AddLive(playerMsg.live);
			player.Level = playerMsg.level;
			player.CurCannonId = playerMsg.cur_cannonId;
			player.Diamond = playerMsg.diamond;
			player.Gold = playerMsg.gold;
			player.LiveUpdateTime = DateUtil.ConvertServerTimeToDateTime(playerMsg.live_time);
			player.MaxScore = playerMsg.max_score;
			player.DailyScore = playerMsg.daily_score;
			player.Score = playerMsg.score;
			player.CurCannonId = playerMsg.cur_cannonId;
			player.OpenLiveSend = playerMsg.open_live_send;
			player.DailyRewardId = playerMsg.daily_reward_id;
			player.GoldMedal = playerMsg.gold_medal;
			player.SilverMedal = playerMsg.silver_medal;
			player.CuMedal = playerMsg.cu_medal;
			
			player.DailyRewardTime = DateUtil.ConvertServerTimeToDateTime(playerMsg.daily_reward_time);
			player.WeekRankRewardTime = DateUtil.ConvertServerTimeToDateTime(playerMsg.week_rank_reward_time);
			
			player.GuideDone = playerMsg.guide_done;
			
			player.canGetDailyReward = playerMsg.can_get_daily_reward;
			player.RegisterTime = DateUtil.ConvertServerTimeToDateTime(playerMsg.register_time);
			
			//登录后，获取炮台
			foreach (PlayerProto.PlayerCannonMsg playerCannonMsg in playerMsg.playerCannonMsgs)
			{
				PlayerCannon playerCannon = new PlayerCannon();
	
				playerCannon.Id = playerCannonMsg.cannon_id;
				playerCannon.CannonId = playerCannonMsg.cannon_id;
				playerCannon.Level = playerCannonMsg.level;
				player.PlayerCannonList.Add(playerCannon);		
			}
			player.updateMailCount = true;
			player.updateTaskCount = true;
			player.needRefreshReward = true;
		    // Skills and items are cleared before the server's item list is applied, so items left
		    // from before do not mix with it.
		    player.ClearSkills();	    
			player.ClearPlayerItems();
			player.MaxChapterId = playerMsg.max_chapter_id;
			player.MaxStageId = playerMsg.max_stage_id;
			foreach (PlayerProto.PlayerItemMsg playerItemMsg in playerMsg.playerItemMsgs)
			{
				player.SetPlayerItem(playerItemMsg.item_id, playerItemMsg.amount);
			}
			
			foreach (PlayerProto.PlayerTaskMsg playerTaskMsg in playerMsg.playerTaskMsgs)
			{
				PlayerTask playerTask = new PlayerTask();
				playerTask.TaskId = playerTaskMsg.task_id;
				playerTask.Time = DateUtil.ConvertServerTimeToDateTime(playerTaskMsg.time);
				playerTask.Progress = playerTaskMsg.progress;
				playerTask.IsComplete = playerTaskMsg.is_complete;
				player.AddPlayerTask(playerTask);
			}
			
			
			foreach (PlayerProto.PlayerStageMsg playerStageMsg in playerMsg.playerStageMsgs)
			{
				PlayerStage playerStage = new PlayerStage();
				playerStage.StageId = playerStageMsg.stage_id;
				playerStage.ChapterId = playerStageMsg.chapter_id;
				playerStage.Star = playerStageMsg.star;			
				player.AddPlayerStage(playerStage.ChapterId, playerStage);
			}
			player.Init = true;
			
			//如果没有拉取好友信息，则拉取
			if (!playerMsg.is_loaded_friends)
			{
				DataPackage dp = NetworkCommunicationMgr.INSTANCE.GetServerPushDataPackage("LOADFRIENDS", 10000);
	        
		        if (dp != null)
		        {
		            ResponseMsgProto.ResponseMsg responseMsg = ProtobufUtility.DeserializeProtobuf<ResponseMsgProto.ResponseMsg>(dp.bytes);
	                if (responseMsg.ret != 0)
			        {
			        	processor.dialogProcess = delegate()
						{			
							ConnectGameServerAndLogin();
						};
				        throw new ResponseException(responseMsg.ret, responseMsg.ret_msg);
			        }
		        }
		        else
		        {
		        	processor.dialogProcess = delegate()
					{			
				        ConnectGameServerAndLogin();
					};
			        throw new ResponseException(2000, "好友信息加载失败，请重试！");
		        }
			}
		}
		
		// Rank and friend data live in static fields and are fetched only when missing, so they
		// carry over between visits.
		if (ScoreRankInfoMgr.playerRankInfos == null)
		{
			ScoreRankInfoMgr.playerRankInfos = player.GetPlayerDao().QueryRank(player);
		}
		
		//如果是空的，也再次加载一次
		if (RankInfoMgr.playerFriendsInfo == null || RankInfoMgr.playerFriendsInfo.PlayerFriendList == null)
		{
			if (RankInfoMgr.playerFriendsInfo == null)
			{
				RankInfoMgr.playerFriendsInfo = player.GetPlayerDao().LoadPlayerFriends(player, (int)FriendMode.SportFriend, 1, 20, true);
			}
			PlayerFriendsInfo pfi = player.GetPlayerDao().LoadPlayerFriends(player, (int)FriendMode.PlayerFriend, 1, 20, true);
			RankInfoMgr.playerFriendsInfo.PlayerFriendList = pfi.PlayerFriendList;
			RankInfoMgr.playerFriendsInfo.PlayerFriendPageNum = pfi.PlayerFriendPageNum;
			RankInfoMgr.playerFriendsInfo.PlayerFriendTotalPage = pfi.PlayerFriendTotalPage;
		}
				
		//开始心跳线程 保持客户端与服务器连接活动状态
		HeartBeatThread.INSTANCE.Start();
		Debug.Log("Login succ");		
	}

	/// <summary>
	/// 更多游戏
	/// </summary>
	public void MoreGame()
	{
		Application.OpenURL("http://www.play.cn");
	}

}
