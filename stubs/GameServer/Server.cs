// Stands in for the game's servers: the login and game servers (TCP; each frame is a 2-byte
// big-endian length and a protobuf body) and the image and pay-query HTTP servers, on 127.0.0.1.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using RequestMsgProto;
using ResponseMsgProto;

namespace GameServer
{
	/// <summary>
	/// Start(0, 0, 0, 0) picks free ports; the ports chosen are in the properties.
	/// </summary>
	public class Server
	{
		public const string Ip = "127.0.0.1";

		/// <summary>
		/// The versions the server publishes, "program|resource", which CompareVersion checks.
		/// </summary>
		public const string Version = "1.0.0|1.0.0";

		public int LoginPort { get; private set; }
		public int GamePort { get; private set; }
		public int ImgPort { get; private set; }
		public int PayPort { get; private set; }

		private readonly List<TcpListener> listeners = new List<TcpListener>();
		private readonly List<TcpClient> clients = new List<TcpClient>();
		private readonly Game game;
		private volatile bool stopped;

		private Server()
		{
			game = new Game(this);
		}

		public static Server Start(int loginPort, int gamePort, int imgPort, int payPort)
		{
			Server server = new Server();
			server.LoginPort = server.Listen(loginPort, server.ServeLogin);
			server.GamePort = server.Listen(gamePort, server.ServeGame);
			server.ImgPort = server.Listen(imgPort, server.ServeHttp);
			server.PayPort = server.Listen(payPort, server.ServeHttp);
			return server;
		}

		public void Stop()
		{
			stopped = true;
			foreach (TcpListener listener in listeners)
			{
				listener.Stop();
			}
			lock (clients)
			{
				foreach (TcpClient client in clients)
				{
					client.Close();
				}
			}
		}

		/// <summary>
		/// Listens again on the same ports after Stop, with the same accounts: the server back on line.
		/// </summary>
		public void Restart()
		{
			stopped = false;
			listeners.Clear();
			Listen(LoginPort, ServeLogin);
			Listen(GamePort, ServeGame);
			Listen(ImgPort, ServeHttp);
			Listen(PayPort, ServeHttp);
		}

		private int Listen(int port, Action<TcpClient> serve)
		{
			TcpListener listener = new TcpListener(IPAddress.Loopback, port);
			listener.Start();
			listeners.Add(listener);
			Thread thread = new Thread(delegate()
			{
				while (!stopped)
				{
					TcpClient client;
					try
					{
						client = listener.AcceptTcpClient();
					}
					catch (Exception)
					{
						return;
					}
					lock (clients)
					{
						clients.Add(client);
					}
					Thread clientThread = new Thread(delegate()
					{
						try
						{
							serve(client);
						}
						catch (IOException)
						{
						}
						catch (ObjectDisposedException)
						{
						}
						catch (Exception e)
						{
							Console.Error.WriteLine("game server stand-in: " + e);
						}
						finally
						{
							client.Close();
							lock (clients)
							{
								clients.Remove(client);
							}
						}
					});
					clientThread.IsBackground = true;
					clientThread.Start();
				}
			});
			thread.IsBackground = true;
			thread.Start();
			return ((IPEndPoint)listener.LocalEndpoint).Port;
		}

		private void ServeLogin(TcpClient client)
		{
			Connection connection = new Connection(client);
			RequestMsg request;
			while ((request = connection.Read()) != null)
			{
				connection.Send(game.HandleLogin(request));
			}
		}

		private void ServeGame(TcpClient client)
		{
			Connection connection = new Connection(client);
			RequestMsg request;
			while ((request = connection.Read()) != null)
			{
				connection.Send(game.HandleGame(connection, request));
			}
		}

		/// <summary>
		/// GET /project-imgserver/img?ids=... gives {} (no picture: the default head is shown);
		/// GET /project-imgserver/version gives the published versions;
		/// GET /project-queryserver/query?... gives {"url_params":"..."}.
		/// </summary>
		private void ServeHttp(TcpClient client)
		{
			NetworkStream stream = client.GetStream();
			StringBuilder head = new StringBuilder();
			byte[] buffer = new byte[4096];
			while (head.ToString().IndexOf("\r\n\r\n") < 0)
			{
				int n = stream.Read(buffer, 0, buffer.Length);
				if (n <= 0)
				{
					return;
				}
				head.Append(Encoding.ASCII.GetString(buffer, 0, n));
			}
			string[] requestLine = head.ToString().Split(new string[] { "\r\n" }, StringSplitOptions.None)[0].Split(' ');
			string target = requestLine.Length > 1 ? requestLine[1] : "/";
			int q = target.IndexOf('?');
			string path = q < 0 ? target : target.Substring(0, q);
			string query = q < 0 ? string.Empty : target.Substring(q + 1);
			string status = "200 OK";
			string body;
			if (path == "/project-imgserver/img")
			{
				body = "{}";
			}
			else if (path == "/project-imgserver/version")
			{
				body = Version;
			}
			else if (path == "/project-queryserver/query")
			{
				body = "{\"url_params\":" + System.Text.Json.JsonSerializer.Serialize(query) + "}";
			}
			else
			{
				status = "404 Not Found";
				body = "{}";
			}
			byte[] content = Encoding.UTF8.GetBytes(body);
			byte[] header = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Type: application/json\r\nContent-Length: "
				+ content.Length + "\r\nConnection: close\r\n\r\n");
			stream.Write(header, 0, header.Length);
			stream.Write(content, 0, content.Length);
		}
	}

	/// <summary>
	/// One client's socket: reads request frames, writes each reply or push as one whole frame.
	/// </summary>
	public class Connection
	{
		private readonly NetworkStream stream;

		public Connection(TcpClient client)
		{
			client.NoDelay = true;
			stream = client.GetStream();
		}

		/// <summary>
		/// The next request, or null when the client has closed the connection.
		/// </summary>
		public RequestMsg Read()
		{
			byte[] length = ReadFully(2);
			if (length == null)
			{
				return null;
			}
			byte[] body = ReadFully((length[0] << 8) | length[1]);
			if (body == null)
			{
				return null;
			}
			return ProtobufUtility.DeserializeProtobuf<RequestMsg>(body);
		}

		public void Send(ResponseMsg msg)
		{
			byte[] body = ProtobufUtility.SerializeProtobuf(msg);
			byte[] frame = new byte[body.Length + 2];
			frame[0] = (byte)(body.Length >> 8);
			frame[1] = (byte)body.Length;
			Array.Copy(body, 0, frame, 2, body.Length);
			lock (this)
			{
				stream.Write(frame, 0, frame.Length);
			}
		}

		private byte[] ReadFully(int count)
		{
			byte[] data = new byte[count];
			int offset = 0;
			while (offset < count)
			{
				int n = stream.Read(data, offset, count - offset);
				if (n <= 0)
				{
					return null;
				}
				offset += n;
			}
			return data;
		}
	}
}
