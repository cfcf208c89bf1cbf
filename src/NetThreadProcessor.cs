/*
 * Runs a network job (threadProcess) on a background thread. The worker only sets isSucc,
 * responseException and closeLoad. Process, called on the main thread, turns those flags into a
 * success callback, an error dialog and closing the loading widget. Network-level errors (negative
 * codes or 1006) get a retry dialog that reconnects or logs in again and then reruns the job.
 * Other errors use the dialogProcess and dialogCancelProcess callbacks.
 */
using System;
using System.Threading;
using UnityEngine;

public class NetThreadProcessor {

	public bool isSucc;

	public bool closeLoad;
	
	public ResponseException responseException;
	
	public Load load;
	
	public Dialog dialog;
	
	public delegate void DialogProcess();
	
	public DialogProcess dialogProcess;
	
	public delegate void DialogCancelProcess();
	
	public DialogCancelProcess dialogCancelProcess;

	public delegate void DialogNetProcess();
	
	public DialogNetProcess dialogNetProcess;

	public delegate void DialogNetCancelProcess();
	
	public DialogNetCancelProcess dialogNetCancelProcess;
	
	public delegate void SuccProcess();
	
	public SuccProcess succProcess;

	public delegate void ThreadProcess();
	
	public ThreadProcess threadProcess;

	private DateTime startTime;

	private int loadDelaySecond;

	private int netErrorType;

	public NetThreadProcessor() {
		// Default cancel action for the network-error dialog: it returns to LoginScene and clears
		// the player, network, heartbeat and rank state.
		this.dialogNetCancelProcess = delegate () {
			LevelMgr.Instance.LoadLevelByLoading("LoginScene");
			AndroidUtil.logout();
            Player.Instance.Clear();
            NetworkCommunicationMgr.INSTANCE.Clear();
            HeartBeatThread.INSTANCE.Stop();
            ScoreRankInfoMgr.playerRankInfos = null;
            ScoreRankInfoMgr.isShowed = false;
            RankInfoMgr.playerFriendsInfo = null;
        };
	}
	
	public void Process () {
		if (responseException != null && dialog != null) {
			if (responseException.ErrorCode < 0 || responseException.ErrorCode == 1006) {
				// 1 for negative codes, such as the -1 and -2 from socket connect and send
				// failures; 2 for 1006. It is a field, so the retry delegate below, built only
				// once, reads the current type each time it runs.
				netErrorType = responseException.ErrorCode < 0 ? 1 : 2;

				if (dialogNetProcess == null) {
					dialogNetProcess = delegate () {
						NetworkCommunication network = NetworkCommunicationMgr.INSTANCE.GetNetworkCommunication(Vallatix.Definition.SERVER.GameServer);
						// The wrapper first puts the plain job back into threadProcess, then does
						// the recovery, then runs the job. A later retry therefore wraps the plain
						// job again instead of nesting wrappers.
						ThreadProcess oldThreadProcess = threadProcess;
						threadProcess = delegate() {
							threadProcess = oldThreadProcess;
							if (netErrorType == 1) {
								network.CloseConnectAndThread();
								network.ReConnectAndStartThread();
							}else{
                                Player player = Player.Instance;
                                player.GetPlayerDao().Login(player);
								NetworkCommunicationMgr.INSTANCE.GetServerPushDataPackage("LOADFRIENDS", 10000);
							}
							//这一定要写一个方法一个方法地调用不然会报错
							oldThreadProcess();
						};
						// Reuses the delay from the last OpenLoad call.
						OpenLoadAndStartThread(loadDelaySecond);
					};
				}
				
				//弹出提示框,重新连接
				this.dialog.Open(ResourcesMgr.Instance.GetErrorMsg(-100, string.Empty), delegate () {
					//重连，发请求
					dialogNetProcess();
				},delegate() {
					//跳转回登录页面
					dialogNetCancelProcess();
				});
				// Cleared so the next Process call does not reopen the dialog. The return skips
				// the isSucc and closeLoad handling for this call; those flags stay set and are
				// handled on a later call.
				responseException = null;
				return;
			} else {
				if (dialogProcess == null && dialogCancelProcess == null) {
					this.dialog.OpenSingle(responseException);
				} else if (dialogProcess == null && dialogCancelProcess != null) {
					this.dialog.Open(responseException, null, delegate() {
						dialogCancelProcess();
					});
				} else if (dialogProcess != null && dialogCancelProcess == null) {
					this.dialog.Open(responseException, delegate() {
						dialogProcess();
					}, null);
				} else {
					this.dialog.Open(responseException, delegate() {
						dialogProcess();
					}, delegate() {
						dialogCancelProcess();
					});
				}
				responseException = null;
			}
		}

		if (isSucc) {
			isSucc = false;
			if (succProcess != null) {
				succProcess();
			}
		}

		if (closeLoad) {
			CloseLoad();
			closeLoad = false;
		}
	}
	
	public void StartTread () {
		Thread thread = new Thread(delegate() {
			try {
				this.startTime = DateTime.Now;
				threadProcess();
				// Set only when the job returns normally. A ResponseException is kept as it is;
				// any other exception becomes code -3, which Process treats as a network error of
				// type 1 (reconnect).
				isSucc = true;
			} catch (ResponseException e) {
				Debug.Log("ResponseException: " + e.ErrorCode);
				responseException = e;
			} catch (Exception e) {
				Debug.Log("NetThreadProcessor has Exception: " + e.Message + "," + e.Source + "," + e.StackTrace);
				responseException = new ResponseException(-3, e.Message);
			} finally {
				// Set on every outcome, so Process always closes the loading widget.
				closeLoad = true;
			}
		});
		thread.IsBackground = true;
		thread.Start();
	}

	public void OpenLoad(int second) {
		loadDelaySecond = second;
		if (load != null) {
			load.Open(second);
		}
	}

	public void OpenLoad() {
		OpenLoad(1);
	}

	public void CloseLoad() {
		if (load != null) {
			load.Close();
		}
	}
	
	public void OpenLoadAndStartThread() {
		OpenLoadAndStartThread(1);
	}
	
	public void OpenLoadAndStartThread(int second) {
		OpenLoad(second);
		StartTread();
	}
}
