/*
 * Hands server replies and server-pushed messages from producer threads to waiting consumers, and
 * keeps one NetworkCommunication per SERVER value. Replies are stored by sequence number and taken
 * out once by GetDataPackage. Pushes are queued per command and dequeued by
 * GetServerPushDataPackage. Each dictionary is its own monitor: the Put methods add to it under
 * its lock and PulseAll, and the Get methods Wait on it for the remaining time, returning null on
 * timeout. Clear closes every connection and empties both stores.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Vallatix.Definition;

public class NetworkCommunicationMgr
	{
		private Dictionary<SERVER, NetworkCommunication> dict;
		public Dictionary<int,DataPackage> receiveDataDic;
		public Dictionary<string,Queue<DataPackage>> serverPushDatadic;

		private NetworkCommunicationMgr ()
		{
			this.dict = new Dictionary<SERVER, NetworkCommunication> ();
			this.receiveDataDic = new Dictionary<int, DataPackage> ();
			this.serverPushDatadic = new Dictionary<string, Queue<DataPackage>> ();
			// Builds one communication object per enum member when INSTANCE is initialized.
			foreach (SERVER server in Enum.GetValues (typeof(SERVER))) {
				this.dict.Add (server, new NetworkCommunication (server));
			}
		}
	
		public static NetworkCommunicationMgr INSTANCE = new NetworkCommunicationMgr ();

		public NetworkCommunication GetNetworkCommunication (SERVER server)
		{
			return this.dict [server];
		}

		public void PutReceiveData (DataPackage dataPackage)
		{
			Monitor.Enter (receiveDataDic);
			try {
				// Packages with seq 0 or below are dropped, so they can't be waited for. A seq
				// that is still stored makes Add throw.
				if (dataPackage.seq > 0) {
					this.receiveDataDic.Add (dataPackage.seq, dataPackage);
					// Wakes every GetDataPackage waiter, and each one rechecks for its own seq.
					Monitor.PulseAll (receiveDataDic);
				}
			} finally {
				Monitor.Exit (receiveDataDic);
			}
		}

		public void PutServerPushData (DataPackage dataPackage)
		{
			Monitor.Enter (serverPushDatadic);
			try {
				Queue<DataPackage> queue = null;
				// The first push for a command creates its queue, which later pushes and readers
				// share.
				if (this.serverPushDatadic.ContainsKey (dataPackage.cmd)) {
					queue = this.serverPushDatadic [dataPackage.cmd];
				} else {
					queue = new Queue<DataPackage> ();
					this.serverPushDatadic.Add (dataPackage.cmd, queue);
				}
				queue.Enqueue (dataPackage);
				// Also wakes callers blocked in DequeueBlock, because they wait on this same
				// dictionary.
				Monitor.PulseAll (serverPushDatadic);
			} finally {
				Monitor.Exit (serverPushDatadic);
			}
		}

		public DataPackage GetDataPackage (int seq, int milliseconds)
		{
			Monitor.Enter (this.receiveDataDic);
			try {
				DateTime startTime = DateTime.Now;
				// Loops because a pulse may be for another seq. For example, with milliseconds 500
				// and a wake at 120, the next Wait gets 380.
				while (!this.receiveDataDic.ContainsKey (seq)) {
					int elapsed = (int)(DateTime.Now - startTime).TotalMilliseconds;
					if (elapsed >= milliseconds) {
						if (this.receiveDataDic.ContainsKey (seq)) {
							break;
						}
						return null;
					} else {
						Monitor.Wait (this.receiveDataDic, milliseconds - elapsed);
					}
				}
				DataPackage dataPackage = null;
				if (this.receiveDataDic.ContainsKey (seq)) {
					dataPackage = this.receiveDataDic [seq];
					// Removed so that each reply is handed out once.
					this.receiveDataDic.Remove (seq);
				}
				return dataPackage;
			} finally {
				Monitor.Exit (this.receiveDataDic);
			}
		}

		public DataPackage GetServerPushDataPackage (string cmd, int milliseconds)
		{
			Monitor.Enter (serverPushDatadic);
			try {
				DateTime startTime = DateTime.Now;
				Queue<DataPackage> queue = null;
				if (serverPushDatadic.ContainsKey (cmd)) {
					queue = serverPushDatadic [cmd];
				}
				while (queue == null) {
					if (serverPushDatadic.ContainsKey (cmd)) {
						queue = serverPushDatadic [cmd];		
						break;
					}
					int elapsed = (int)(DateTime.Now - startTime).TotalMilliseconds;
					if (elapsed >= milliseconds) {
						return null;
					}
					Monitor.Wait (this.serverPushDatadic, milliseconds - elapsed);
				}
				if (queue == null) {
					return null;
				}
				// The time spent waiting for the queue is taken off the budget. If the budget is
				// already used up, DequeueBlock returns null unless the queue has items.
				int remainingMilliseconds = milliseconds - (int)(DateTime.Now - startTime).TotalMilliseconds;
				return this.DequeueBlock (this.serverPushDatadic, queue, remainingMilliseconds);
			} finally {
				Monitor.Exit (serverPushDatadic);
			}
		}

		/// <summary>
		/// The caller must hold monitorWaitObj's lock. Wait releases it while blocked and takes it
		/// back before the count is rechecked.
		/// </summary>
		private DataPackage DequeueBlock (object monitorWaitObj, Queue<DataPackage> queue, int milliseconds)
		{
			DateTime startTime = DateTime.Now;
			while (queue.Count == 0) {
				int elapsed = (int)(DateTime.Now - startTime).TotalMilliseconds;
				if (elapsed >= milliseconds) {
					return null;
				}
				Monitor.Wait (monitorWaitObj, milliseconds - elapsed);
			}
			return queue.Dequeue ();
		}

		public void RemoveDataPackage (int seq)
		{
			Dictionary<int, DataPackage> lockedDic;
			Monitor.Enter (lockedDic = this.receiveDataDic);
			try {
				// Removing a seq that isn't stored does nothing.
				this.receiveDataDic.Remove (seq);
			} finally {
				Monitor.Exit (lockedDic);
			}
		}

		public void Clear ()
		{
			foreach (KeyValuePair<SERVER, NetworkCommunication> entry in this.dict) {
				// Connections close first, then each store is cleared under its own lock, one at a
				// time.
				entry.Value.CloseConnectAndThread ();
			}
			lock (receiveDataDic) receiveDataDic.Clear ();
			lock (serverPushDatadic) serverPushDatadic.Clear ();
		}
	}
