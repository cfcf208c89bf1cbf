/*
 * Logs a device in as a guest on the login port to get an auth token, then connects to the game
 * port and sends LOGIN, keeping the returned player id. Each request is a RequestMsg sent after a
 * two-byte big-endian length, and it carries the next value of seq and the token. Replies are read
 * frame by frame, and any with another seq, such as pushes, are dropped.
 */
using System;
using System.Net.Sockets;
using RequestMsgProto;
using ResponseMsgProto;

namespace Game.Tests
{
	// Another device's guest, talking to the server stand-in with the game's own messages, for what a
	// second player does while the game under test runs.
	public class OtherPlayer : IDisposable
	{
		readonly TcpClient game;
		readonly string auth;
		int seq;
		public readonly string Id;

		public OtherPlayer(string device)
		{
			Session.Prepare();
			using (TcpClient login = new TcpClient("127.0.0.1", Session.Server.LoginPort))
			{
				ResponseAuthCmd reply = ProtobufUtility.DeserializeProtobuf<ResponseAuthCmd>(
					Send(login, "AUTH", new RequestAuthCmd { platform_id = device, is_device = true, device_id = device }).msg);
				auth = reply.auth;
			}
			game = new TcpClient("127.0.0.1", Session.Server.GamePort);
			Id = ProtobufUtility.DeserializeProtobuf<PlayerProto.PlayerMsg>(Send("LOGIN", new RequestLoginCmd { device_id = device }).msg).player_id;
		}

		// One command; its reply (pushes on the way are skipped).
		public ResponseMsg Send<T>(string cmd, T payload) { return Send(game, cmd, payload); }

		ResponseMsg Send<T>(TcpClient client, string cmd, T payload)
		{
			byte[] body = ProtobufUtility.SerializeProtobuf(new RequestMsg { cmd = cmd, seq = ++seq, auth = auth, msg = ProtobufUtility.SerializeProtobuf(payload) });
			NetworkStream stream = client.GetStream();
			// A body of 300 bytes is sent after the bytes 0x01 0x2C.
			stream.Write(new byte[] { (byte)(body.Length >> 8), (byte)body.Length }, 0, 2);
			stream.Write(body, 0, body.Length);
			while (true)
			{
				byte[] length = Read(stream, 2);
				ResponseMsg reply = ProtobufUtility.DeserializeProtobuf<ResponseMsg>(Read(stream, (length[0] << 8) | length[1]));
				if (reply.seq == seq) return reply;
			}
		}

		static byte[] Read(NetworkStream stream, int count)
		{
			byte[] data = new byte[count];
			// Read may return fewer bytes than asked for, so it loops until count bytes are in.
			for (int at = 0; at < count; ) at += stream.Read(data, at, count - at);
			return data;
		}

		public void Dispose() { game.Close(); }
	}
}
