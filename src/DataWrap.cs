/*
 * Pairs a socket with a byte array and exposes both through read-only properties.
 */
using System.Net.Sockets;

public class DataWrap {
		private Socket socket;
		private byte[] data;

		public DataWrap (Socket socket, byte[] data)
		{
			this.socket = socket;
			this.data = data;
		}

		public Socket Socket {
			get {
				return this.socket;
			}
		}

		public byte[] Data {
			get {
				return this.data;
			}
		}
}
