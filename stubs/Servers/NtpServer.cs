// Stand-in for the public NTP time server the game asks: a small SNTP server on 127.0.0.1 (UDP, on
// a free port it chooses) that answers each request with this machine's clock. The start and the
// tests point NtpTimeManager's setting at Port.
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Servers
{
	public sealed class NtpServer : IDisposable
	{
		static readonly DateTime Epoch = new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Utc);
		UdpClient socket;
		Thread thread;

		public string Host => "127.0.0.1";
		/// <summary>The UDP port it answers on, chosen free when it starts.</summary>
		public int Port { get; private set; }
		/// <summary>How many requests it has answered.</summary>
		public int Answered { get; private set; }

		/// <summary>Starts a server on a free port of 127.0.0.1.</summary>
		public static NtpServer Start()
		{
			var server = new NtpServer();
			server.socket = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
			server.Port = ((IPEndPoint)server.socket.Client.LocalEndPoint).Port;
			server.thread = new Thread(server.Serve) { IsBackground = true, Name = "NtpServer" };
			server.thread.Start();
			return server;
		}

		void Serve()
		{
			UdpClient listening = socket;
			while (true)
			{
				var from = new IPEndPoint(IPAddress.Any, 0);
				byte[] request;
				// a closed socket throws here in one of several ways: the server has stopped
				try { request = listening.Receive(ref from); }
				catch (Exception) { return; }
				if (request.Length < 48) continue;

				var reply = new byte[48];
				reply[0] = 0x1C;	// no leap warning, version 3, server mode
				reply[1] = 1;		// stratum 1: it has its own clock
				reply[3] = 0xEC;	// precision about a microsecond
				Array.Copy(request, 40, reply, 24, 8);	// originate = the client's transmit time
				DateTime now = DateTime.UtcNow;
				WriteTime(reply, 16, now);	// reference
				WriteTime(reply, 32, now);	// receive
				WriteTime(reply, 40, now);	// transmit
				try { listening.Send(reply, reply.Length, from); Answered++; }
				catch (SocketException) { }
				catch (Exception) { return; }
			}
		}

		static void WriteTime(byte[] b, int at, DateTime utc)
		{
			double seconds = (utc - Epoch).TotalSeconds;
			uint whole = (uint)Math.Floor(seconds);
			uint fraction = (uint)((seconds - Math.Floor(seconds)) * 4294967296.0);
			for (int i = 0; i < 4; i++)
			{
				b[at + i] = (byte)(whole >> (24 - 8 * i));
				b[at + 4 + i] = (byte)(fraction >> (24 - 8 * i));
			}
		}

		/// <summary>Stops answering and frees the port.</summary>
		public void Stop()
		{
			socket?.Close();
			thread?.Join(1000);
			socket = null;
			thread = null;
		}

		public void Dispose() => Stop();
	}
}
