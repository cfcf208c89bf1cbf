/*
 * Runs a background polling loop for the current player. About once a second it drains the
 * server-push packages queued under ADDITEM, NEWTASK and NEWMAIL, applies each one to
 * Player.Instance and raises the player's refresh flags. Every 120 seconds it also starts a
 * separate thread that sends a heartbeat through the player DAO. Start creates the thread that
 * Stop later signals and joins. The loop ends only when isStop is set; an exception in a pass is
 * logged and the loop carries on.
 */
using System;
using System.Threading;
using UnityEngine;
using ResponseMsgProto;
using PlayerProto;

public class HeartBeatThread {

    private Thread thread;
    /// <summary>
    /// Set by Stop on the caller's thread and checked by the loop once per pass, so a stop takes
    /// effect after the current pass finishes.
    /// </summary>
    private bool isStop;

	/// <summary>
	/// The single shared instance; the private constructor keeps any other instance from being
	/// created.
	/// </summary>
	public static HeartBeatThread INSTANCE = new HeartBeatThread();

    private  HeartBeatThread() {
    }

	/**
	 * 启动心跳线程
	 */
	public void Start(){
		isStop = false;
		thread = new Thread(delegate() {
            Player player = Player.Instance;
            // Reset each time a beat fires, so beats are spaced by at least 120 seconds plus up to
            // one pass and one sleep.
            DateTime startTime = DateTime.Now;

            while (!isStop) {
                try {
					//保持心跳
					TimeSpan sinceLastBeat = DateTime.Now - startTime;
					if (sinceLastBeat.TotalSeconds >= 120) {
						startTime = DateTime.Now;
						
						ThreadStart start = delegate() {
							player.GetPlayerDao().HeartBeat(player);
						};
						// The heartbeat runs on its own thread so that a slow network call does
						// not hold up push processing.
						new Thread(start).Start();
					}

					//推送添加物品
					DataPackage dp = NetworkCommunicationMgr.INSTANCE.GetServerPushDataPackage("ADDITEM", 0);
					while (dp != null){
						ResponseMsg responseMsg = ProtobufUtility.DeserializeProtobuf<ResponseMsg>(dp.bytes);
						ResponseAddItemCmd addItemCmd = ProtobufUtility.DeserializeProtobuf<ResponseAddItemCmd>(responseMsg.msg);
						// item_ids and amounts are parallel lists read with the same index, so
						// amounts needs at least as many entries as item_ids.
						for (int i = 0, n = addItemCmd.item_ids.Count; i < n; i++) {
							player.AddItem(addItemCmd.item_ids[i], addItemCmd.amounts[i]);
						}

						dp = NetworkCommunicationMgr.INSTANCE.GetServerPushDataPackage("ADDITEM", 0);
						player.needRefreshDiamond = true;
						player.needRefreshGold = true;
					}

                    //推送新任务
                    dp = NetworkCommunicationMgr.INSTANCE.GetServerPushDataPackage("NEWTASK", 0);
                    while (dp != null) {
                        ResponseMsg responseMsg = ProtobufUtility.DeserializeProtobuf<ResponseMsg>(dp.bytes);
                        PlayerTaskMsg newTask = ProtobufUtility.DeserializeProtobuf<PlayerTaskMsg>(responseMsg.msg);
                        PlayerTask playerTask = new PlayerTask();

                        playerTask.IsComplete = newTask.is_complete;
                        playerTask.Progress = newTask.progress;
                        playerTask.Time = DateUtil.ConvertServerTimeToDateTime(newTask.time);
                        playerTask.TaskId = newTask.task_id;
                        player.AddPlayerTask(playerTask);
                        player.updateTaskCount = true;

                        dp = NetworkCommunicationMgr.INSTANCE.GetServerPushDataPackage("NEWTASK", 0);
                        Debug.Log("NEWTASK " + playerTask.TaskId + " " + playerTask.Progress + " " + playerTask.IsComplete);
                    }
                    
                    //推送新消息
                    dp = NetworkCommunicationMgr.INSTANCE.GetServerPushDataPackage("NEWMAIL", 0);
                    while (dp != null) {
                        ResponseMsg responseMsg = ProtobufUtility.DeserializeProtobuf<ResponseMsg>(dp.bytes);
                        PlayerMailMsg playerMailMsg = ProtobufUtility.DeserializeProtobuf<PlayerMailMsg>(responseMsg.msg);
                        PlayerMail playerMail = new PlayerMail();

                        playerMail.Id = playerMailMsg.id;
                        playerMail.ItemId = playerMailMsg.item_id;
                        playerMail.Amount = playerMailMsg.amount;
                        playerMail.Time = DateUtil.ConvertServerTimeToDateTime(playerMailMsg.time);
                        playerMail.Type = playerMailMsg.type;
                        playerMail.FromPlayerId = playerMailMsg.from_player_id;
                        playerMail.Name = playerMailMsg.title;
                        player.playerMailList.Add(playerMail);
                        // Re-sorts newest first after each insert.
                        player.playerMailList.Sort(delegate(PlayerMail playerMail1, PlayerMail playerMail2) {
                            return playerMail2.Time.CompareTo(playerMail1.Time);
                        });
                        // Adding one mail at a time to a list of 50 gives 51 entries, so one
                        // removal at index 50 drops the oldest and keeps the list at 50.
                        if (player.playerMailList.Count > 50) {
                            player.playerMailList.RemoveAt(50);
                        }
                        // Counts every pushed mail, including ones just trimmed from the list.
                        player.mailCount++;
                        player.updateMailCount = true;
                        player.needRefreshMail = true;
                        Debug.Log(player.playerMailList.Count + " " + player.updateMailCount);

                        dp = NetworkCommunicationMgr.INSTANCE.GetServerPushDataPackage("NEWMAIL", 0);
                    }
					
					// An exception skips this sleep, so the next pass starts at once. Stop's
					// Interrupt wakes the sleep with a ThreadInterruptedException, which the catch
					// logs, and the loop then sees isStop.
					Thread.Sleep(1000);
                } catch (Exception e) {
                    Debug.Log(e.Message + ": " + e.StackTrace);
                }
            }
			Debug.Log("HeartBeat stop;");
		});
		thread.Start();
	}

	/**
	 * 停止心跳线程
	 */
	public void Stop(){
		// Signals only a running thread; Join blocks the caller until the loop exits.
		if (thread.IsAlive) {
			isStop = true;
			thread.Interrupt();
			thread.Join();
		}
	}
}
