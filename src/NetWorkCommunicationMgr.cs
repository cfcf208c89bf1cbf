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
			foreach (SERVER a in Enum.GetValues (typeof(SERVER))) {
				this.dict.Add (a, new NetworkCommunication (a));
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
				if (dataPackage.seq > 0) {
					this.receiveDataDic.Add (dataPackage.seq, dataPackage);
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
				if (this.serverPushDatadic.ContainsKey (dataPackage.cmd)) {
					queue = this.serverPushDatadic [dataPackage.cmd];
				} else {
					queue = new Queue<DataPackage> ();
					this.serverPushDatadic.Add (dataPackage.cmd, queue);
				}
				queue.Enqueue (dataPackage);
				Monitor.PulseAll (serverPushDatadic);
			} finally {
				Monitor.Exit (serverPushDatadic);
			}
		}

		public DataPackage GetDataPackage (int seq, int milliseconds)
		{
			Monitor.Enter (this.receiveDataDic);
			try {
				DateTime dateTime = DateTime.Now;
				while (!this.receiveDataDic.ContainsKey (seq)) {
					DateTime now = DateTime.Now;
					TimeSpan timeSpan = now - dateTime;
					int num = (int)timeSpan.TotalMilliseconds;
					if (num >= milliseconds) {
						if (this.receiveDataDic.ContainsKey (seq)) {
							break;
						}
						DataPackage result = null;
						return result;
					} else {
						int millisecondsTimeout = milliseconds - num;
						Monitor.Wait (this.receiveDataDic, millisecondsTimeout);
					}
				}
				DataPackage dataPackage = null;
				if (this.receiveDataDic.ContainsKey (seq)) {
					dataPackage = this.receiveDataDic [seq];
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
				DateTime dateTime = DateTime.Now;
				Queue<DataPackage> queue = null;
				if (serverPushDatadic.ContainsKey (cmd)) {
					queue = serverPushDatadic [cmd];
				}
				while (queue == null) {
					if (serverPushDatadic.ContainsKey (cmd)) {
						queue = serverPushDatadic [cmd];		
						break;
					}
					DateTime now = DateTime.Now;
					TimeSpan timeSpan = now - dateTime;
					int num = (int)timeSpan.TotalMilliseconds;
					if (num >= milliseconds) {
						return null;
					}
					int millisecondsTimeout = milliseconds - num;
					Monitor.Wait (this.serverPushDatadic, millisecondsTimeout);
				}
				if (queue == null) {
					DataPackage result = null;
					return result;
				}
				int milliseconds2 = milliseconds - (int)(DateTime.Now - dateTime).TotalMilliseconds;
				DataPackage dataPackage = this.DequeueBlock (this.serverPushDatadic, queue, milliseconds2);
				return dataPackage;
			} finally {
				Monitor.Exit (serverPushDatadic);
			}
		}

		private DataPackage DequeueBlock (object monitorWaitObj, Queue<DataPackage> queue, int milliseconds)
		{
			DateTime dateTime = DateTime.Now;
			while (queue.Count == 0) {
				DateTime now = DateTime.Now;
				TimeSpan timeSpan = now - dateTime;
				int num = (int)timeSpan.TotalMilliseconds;
				if (num >= milliseconds) {
					DataPackage result = null;
					return result;
				}
				int millisecondsTimeout = milliseconds - num;
				Monitor.Wait (monitorWaitObj, millisecondsTimeout);
			}
			return queue.Dequeue ();
		}

		public void RemoveDataPackage (int seq)
		{
			Dictionary<int, DataPackage> obj;
			Monitor.Enter (obj = this.receiveDataDic);
			try {
				this.receiveDataDic.Remove (seq);
			} finally {
				Monitor.Exit (obj);
			}
		}

		public void Clear ()
		{
			foreach (KeyValuePair<SERVER, NetworkCommunication> current in this.dict) {
				current.Value.CloseConnectAndThread ();
			}
			lock (receiveDataDic) receiveDataDic.Clear ();
			lock (serverPushDatadic) serverPushDatadic.Clear ();
		}
	}
