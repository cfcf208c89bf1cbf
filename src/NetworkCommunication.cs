/*
 * Holds one TCP connection to a server and frames each message with a 2-byte big-endian length
 * prefix. Send writes framed packets synchronously and reconnects first if the socket is down. A
 * background thread in Receive issues one BeginReceive at a time and waits on recManualEvent until
 * ReceiveCallback has split the bytes into packets. Each packet's ResponseMsg seq decides its
 * route: seq above 0 goes to PutReceiveData, any other value to PutServerPushData. Bytes of an
 * unfinished packet stay in rest and are prepended to the next read; Connect clears them.
 */
using System;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using ResponseMsgProto;
using System.Collections.Generic;
using Vallatix.Definition;

public class NetworkCommunication {

	private Socket socket;
    private Thread thread;
    private string ip;
    private int port;
	private bool stopThread;
	/// <summary>
	/// Receive blocks on this after each BeginReceive; ReceiveCallback and StopThread set it so the
	/// loop can continue or exit.
	/// </summary>
	private ManualResetEvent recManualEvent = new ManualResetEvent(false);
	private ManualResetEvent sendManualEvent = new ManualResetEvent(false);

	/// <summary>
	/// Bytes per read; a packet longer than one read is built up across reads through rest.
	/// </summary>
	private int BUFF_SIZE = 20 * 1024;

	private byte[] rest = new byte[0];

    private SERVER server;

    /// <summary>
    /// Milliseconds, applied in Connect: 5 seconds for sends, 2 minutes for receives.
    /// </summary>
    private int sendTimeout = 5*1000;

	private int receiveTimeout = 2*60*1000;

    private bool sendSucc = true;
	
	public NetworkCommunication(SERVER server) {
        this.server = server;
    }

    public bool IsConnect(){
		if (socket == null) {
			return false;
		}
		return socket.Connected;
	}

	/**
	 * 权限守护，不给浪费线程，
	 * 	如果线程是死的，可以重新开启
	 * 	如果线程是活的，将老的那个线程停止
	 * */
	public void NewThread () {
		// StopThread sets recManualEvent, so the old Receive loop wakes, sees stopThread and
		// exits, and Join can return.
		if (thread != null && thread.IsAlive) {
            StopThread();
			thread.Join();
		}

        this.stopThread = false;
        ThreadStart ts = delegate(){
			Receive();
        };
		
		thread = new Thread(ts);
        thread.IsBackground = true;   
        thread.Name = this.server.ToString();
		thread.Start();
	}

	/**
	 * 停止一个起的线程
	 * */
	public void StopThread () {
		if (thread != null) {
			stopThread = true;
			this.recManualEvent.Set();
        }
	}

	/**
	 * 关闭连接
 	*/
	public void CloseConnect(){
        if (socket != null) {
			socket.Close();
		}
	}

	/**
	 * 关闭连接，然后停止线程
	 */
	public void CloseConnectAndThread () {
		StopThread();
		CloseConnect();
    }

    public void ConnectAndStartThread(string ip,int port) {
		Connect(ip, port);
		NewThread();
	}

	public void ReConnect() {
		Connect(ip, port);
	}

	public void ReConnectAndStartThread() {
		ReConnect();
		NewThread();
	}
	
	public void Connect(string ip,int port){
		try {
			if(socket != null && socket.Connected){
		        // Any previous socket is shut down and closed before it is replaced; its pending
		        // callback then carries a different socket, which the check in ReceiveCallback
		        // relies on.
		        socket.Shutdown(SocketShutdown.Both);
			}
			if(socket != null){
				socket.Close();
			}
			
		    socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
			socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.SendTimeout, sendTimeout);
			socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveTimeout, receiveTimeout);
            this.ip = ip;
            this.port = port;
            rest = new byte[0];
			socket.Connect(ip, port);
		} catch (Exception e) {
			Debug.Log("connect has exception: " + e.Message);
			// Every connect failure becomes code -1, which NetThreadProcessor treats as a network
			// error.
			throw new ResponseException(-1, ip + ":" + port + ", 网络不给力，请检查网络连接。");
		}
	}
	
	public void Send(byte[] data){
		try {
			sendManualEvent.Reset();

			if (!socket.Connected) {
				CloseConnect();
				StopThread();
				ConnectAndStartThread(ip, port);
			}

			// BitConverter gives machine byte order; the Reverse makes it big-endian on
			// little-endian hosts. A 300-byte message is sent as 0x01 0x2C followed by the
			// payload, 302 bytes in all.
			short len = (short) data.Length;
			byte[] lenBytes = BitConverter.GetBytes(len);
			Array.Reverse(lenBytes);
			byte[] packet = new byte[lenBytes.Length + data.Length];
			Array.Copy(lenBytes, 0, packet, 0, lenBytes.Length);
			Array.Copy(data, 0, packet, lenBytes.Length, data.Length);
			socket.Send(packet);
		} catch (Exception e) {
            Debug.Log(this.server + " send has exception: " + e.Message + ", " + e.StackTrace);
			// Every send failure becomes code -2.
			throw new ResponseException(-2, ip + ":" + port + ", 网络不给力，发送数据失败。");
		}
	}
	
	private void SendCallback(IAsyncResult result){
		Socket socket = (Socket)result.AsyncState;
		try {
			int len = socket.EndSend(result);
		} catch (Exception) {
			sendSucc = false;
		} finally {
			sendManualEvent.Set();
		}
	}
	
	public void Receive()	{
		while (!stopThread) {
			try {
				recManualEvent.Reset();
				byte[] data = new byte[BUFF_SIZE];
				DataWrap dataWrap = new DataWrap(socket, data);
				// Each read gets a fresh buffer. DataWrap pairs it with the socket, so the
				// callback can tell whether the socket has since been replaced.
				socket.BeginReceive(data, 0, data.Length, SocketFlags.None, ReceiveCallback, dataWrap);
				recManualEvent.WaitOne();
			} catch (Exception e) {
				Debug.Log(this.server + " receive has exception: " + e.Message);
				// Any exception, such as one from a closed socket, ends the loop and the thread.
				break;
			}
		}
	}
	
	private void ReceiveCallback(IAsyncResult result){
		try {
			DataWrap dataWrap = (DataWrap)result.AsyncState;
			if(!dataWrap.Socket.Connected){
				if (dataWrap.Socket == socket) {
					CloseConnectAndThread();
				}
				return;
			}
			int bufferLen = dataWrap.Socket.EndReceive(result);
			if (bufferLen > 0) {
				// For example, with rest = [00] and a read of [03 A B C 00], the buffer is [00 03
				// A B C 00]. Length 3 yields packet ABC and moves offset to 5. The next header
				// would end at 7, past 6, so the loop breaks and rest becomes [00].
				byte[] buffer = new byte[rest.Length + bufferLen];
				Array.Copy(rest, buffer, rest.Length);
				Array.Copy(dataWrap.Data, 0, buffer, rest.Length, bufferLen);
				bufferLen = buffer.Length;

				int offset = 0;
				List<byte[]> packageStreams = new List<byte[]>(); 
				while (true) {
					byte[] lenBytes = new byte[2];
					int end = offset + 2;
					if (end > bufferLen) {
						break;
					}
					Array.Copy(buffer, offset, lenBytes, 0, 2);
					Array.Reverse(lenBytes);
					short len = BitConverter.ToInt16(lenBytes, 0);
					if (len > 0 && len <= bufferLen - end) {
						byte[] packageStream = new byte[len];  
						Array.Copy(buffer, end, packageStream, 0, len);
						packageStreams.Add(packageStream);
						offset = end + len;
					} else {
						// A zero or negative length throws away the remaining bytes. A length
						// larger than what is buffered keeps those bytes in rest until more data
						// arrives.
						if (len <= 0) {
							offset = bufferLen;
						}
						break;
					}
				}
				rest = new byte[bufferLen - offset];
				Array.Copy(buffer, offset, rest, 0, rest.Length);
				
				foreach(byte[] packageStream in packageStreams){
					ResponseMsg responseMsg = ProtobufUtility.DeserializeProtobuf<ResponseMsg>(packageStream);
					DataPackage dp = new DataPackage(responseMsg.cmd, responseMsg.ret, packageStream, string.Empty, responseMsg.seq);
					if (dp.seq > 0) {
						NetworkCommunicationMgr.INSTANCE.PutReceiveData(dp);
					} else {
						NetworkCommunicationMgr.INSTANCE.PutServerPushData(dp);
					}
				}
			} else {
				// A read of 0 bytes means the peer closed the connection.
				Debug.Log(ip + ":" + port + " Close connection");
				CloseConnectAndThread();
			}
		} catch (Exception e) {
			Debug.Log("ReceiveCallback has exception: " + e.Message + ", " + e.StackTrace);
			CloseConnectAndThread();
		} finally {
			// Always releases Receive, even after an error. If CloseConnectAndThread has run,
			// stopThread is set and the loop exits.
			recManualEvent.Set();
		}
	}
}
