using System;
using System.Threading;
using UnityEngine;
using Vallatix.Definition;


public class LoginServer : MonoBehaviour {
	private ResponseMsgProto.ResponseAuthCmd responseLoginCmd;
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
		if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
		{
			player.testMode = true;
		}
		ResourcesMgr resourcesMgr = ResourcesMgr.Instance;
		LevelMgr levelMgr = LevelMgr.Instance;
		
		boxCollider.gameObject.SetActive(false);		//点击确认按钮的盖子禁用
		
		loginDialog.gameObject.SetActive(false);		//设备登录界面
		enterButton.gameObject.SetActive(true);
		
		responseLoginCmd = null;										//登录信息置空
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
			if (responseLoginCmd.need_sync)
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

		if (network.IsConnect())
		{
			return true;
		}
		processor.load = load;
		processor.dialog = dialog;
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
		if (responseLoginCmd!= null && responseLoginCmd.auth_succ)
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
        _Auth();
		if (responseLoginCmd.need_new_token)
		{
			isNeedInvokeLogin = true;
			return;
		}

		//加载中则每秒重新认证一次，最多10次
		while ((responseLoginCmd == null || responseLoginCmd.loading) && autoTime <= 10)
		{
			if (responseLoginCmd != null)
			{
				Thread.Sleep(1000);
				//认证
				_Auth();
				if (responseLoginCmd.need_new_token)
				{
					isNeedInvokeLogin = true;
					return;
				}
				autoTime++;
			}
        }
		
		if (!responseLoginCmd.auth_succ)
		{
			throw new ResponseException(2001, string.Empty);
		}
	}
	
	/// <summary>
	/// 认证
	/// </summary>
	private void _Auth()
	{
		Player player = Player.Instance;
		responseLoginCmd = (ResponseMsgProto.ResponseAuthCmd)player.GetPlayerDao().Auth(player);
		//2.0需要重新认证
		if(responseLoginCmd.need_new_token)
		{
			return;
		}
		//认证成功
		if (responseLoginCmd.auth_succ)
		{
			player.Auth = responseLoginCmd.auth;
			NetworkCommunication network = NetworkCommunicationMgr.INSTANCE.GetNetworkCommunication(SERVER.LoginServer);
			network.CloseConnectAndThread();
			player.imgserverIp = responseLoginCmd.imgserver_ip;
            player.imgserverPort = responseLoginCmd.imgserver_port;
            player.payserverIp = responseLoginCmd.payserver_ip;
            player.payserverPort = responseLoginCmd.payserver_port;
		}		
	}
	
	private void ConnectGameServerAndLogin()
	{
		if (!ConnectGameServer())
		{
			return;
		}
		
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
			network.ConnectAndStartThread(responseLoginCmd.gameserver_ip, responseLoginCmd.gameserver_port);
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
		if(responseLoginCmd.auth_succ)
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
            PlayerProto.PlayerMsg _player = (PlayerProto.PlayerMsg)player.GetPlayerDao().Login(player);
			player.Id = _player.player_id;					
			player.Name = _player.name;
			player.Exp = _player.exp;
			player.AddLive(_player.live);
			player.Level = _player.level;
			player.CurCannonId = _player.cur_cannonId;
			player.Diamond = _player.diamond;
			player.Gold = _player.gold;
			player.LiveUpdateTime = DateUtil.ConvertServerTimeToDateTime(_player.live_time);
			player.MaxScore = _player.max_score;
			player.DailyScore = _player.daily_score;
			player.Score = _player.score;
			player.CurCannonId = _player.cur_cannonId;
			player.OpenLiveSend = _player.open_live_send;
			player.DailyRewardId = _player.daily_reward_id;
			player.GoldMedal = _player.gold_medal;
			player.SilverMedal = _player.silver_medal;
			player.CuMedal = _player.cu_medal;
			
			player.DailyRewardTime = DateUtil.ConvertServerTimeToDateTime(_player.daily_reward_time);
			player.WeekRankRewardTime = DateUtil.ConvertServerTimeToDateTime(_player.week_rank_reward_time);
			
			player.GuideDone = _player.guide_done;
			
			player.canGetDailyReward = _player.can_get_daily_reward;
			player.RegisterTime = DateUtil.ConvertServerTimeToDateTime(_player.register_time);
			
			//登录后，获取炮台
			foreach (PlayerProto.PlayerCannonMsg _playerCannon in _player.playerCannonMsgs)
			{
				PlayerCannon playerCannon = new PlayerCannon();
	
				playerCannon.Id = _playerCannon.cannon_id;
				playerCannon.CannonId = _playerCannon.cannon_id;
				playerCannon.Level = _playerCannon.level;
				player.PlayerCannonList.Add(playerCannon);		
			}
			player.updateMailCount = true;
			player.updateTaskCount = true;
			player.needRefreshReward = true;
		    player.ClearSkills();	    
			player.ClearPlayerItems();
			player.MaxChapterId = _player.max_chapter_id;
			player.MaxStageId = _player.max_stage_id;
			foreach (PlayerProto.PlayerItemMsg _playerItem in _player.playerItemMsgs)
			{
				player.SetPlayerItem(_playerItem.item_id, _playerItem.amount);
			}
			
			foreach (PlayerProto.PlayerTaskMsg _playerTask in _player.playerTaskMsgs)
			{
				PlayerTask playerTask = new PlayerTask();
				playerTask.TaskId = _playerTask.task_id;
				playerTask.Time = DateUtil.ConvertServerTimeToDateTime(_playerTask.time);
				playerTask.Progress = _playerTask.progress;
				playerTask.IsComplete = _playerTask.is_complete;
				player.AddPlayerTask(playerTask);
			}
			
			
			foreach (PlayerProto.PlayerStageMsg _playerStage in _player.playerStageMsgs)
			{
				PlayerStage playerStage = new PlayerStage();
				playerStage.StageId = _playerStage.stage_id;
				playerStage.ChapterId = _playerStage.chapter_id;
				playerStage.Star = _playerStage.star;			
				player.AddPlayerStage(playerStage.ChapterId, playerStage);
			}
			player.Init = true;
			
			//如果没有拉取好友信息，则拉取
			if (!_player.is_loaded_friends)
			{
				DataPackage dp2 = NetworkCommunicationMgr.INSTANCE.GetServerPushDataPackage("LOADFRIENDS", 10000);
	        
		        if (dp2 != null)
		        {
		            ResponseMsgProto.ResponseMsg _responseMsg2 = ProtobufUtility.DeserializeProtobuf<ResponseMsgProto.ResponseMsg>(dp2.bytes);
	                if (_responseMsg2.ret != 0)
			        {
			        	processor.dialogProcess = delegate()
						{			
							ConnectGameServerAndLogin();
						};
				        throw new ResponseException(_responseMsg2.ret, _responseMsg2.ret_msg);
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
		
		if (ScoreRankInfoMgr.playerRankInfos == null)
		{
			ScoreRankInfoMgr.playerRankInfos = player.GetPlayerDao().QueryRank(player);
		}
		
		//如果是空的，也再次加载一次
		if (RankInfoMgr.playerFriendsInfo == null || RankInfoMgr.playerFriendsInfo.PlayerFriendList == null)
		{
			if (RankInfoMgr.playerFriendsInfo == null)
			{
				RankInfoMgr.playerFriendsInfo = player.GetPlayerDao().LoadPlayerFriends(player, 2, 1, 20, true);
			}
			PlayerFriendsInfo pfi = player.GetPlayerDao().LoadPlayerFriends(player, 1, 1, 20, true);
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
