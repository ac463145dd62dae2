// Stand-in for the game's data (asset-bundle) server: a small HTTP server on 127.0.0.1, on a free
// port it chooses, that answers GET with the files of one folder (the query string is ignored) and
// 404 for anything else. The start and the tests point AbdlManager's URL at Url.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Servers
{
	public sealed class FileServer : IDisposable
	{
		TcpListener listener;
		Thread thread;
		string root;

		/// <summary>The folder served.</summary>
		public string Folder => root;
		/// <summary>The TCP port it answers on, chosen free when it starts.</summary>
		public int Port { get; private set; }
		/// <summary>The address of the folder, ending in '/'.</summary>
		public string Url => "http://127.0.0.1:" + Port + "/";
		/// <summary>How many requests it has answered.</summary>
		public int Requests { get; private set; }

		/// <summary>Starts serving the folder on a free port of 127.0.0.1.</summary>
		public static FileServer Start(string folder)
		{
			var server = new FileServer { root = Path.GetFullPath(folder) };
			server.listener = new TcpListener(IPAddress.Loopback, 0);
			server.listener.Start();
			server.Port = ((IPEndPoint)server.listener.LocalEndpoint).Port;
			server.thread = new Thread(server.Serve) { IsBackground = true, Name = "FileServer" };
			server.thread.Start();
			return server;
		}

		void Serve()
		{
			TcpListener listening = listener;
			while (true)
			{
				TcpClient client;
				// a stopped listener throws here in one of several ways: the server has stopped
				try { client = listening.AcceptTcpClient(); }
				catch (Exception) { return; }
				new Thread(() => Answer(client)) { IsBackground = true }.Start();
			}
		}

		void Answer(TcpClient client)
		{
			try
			{
				using (client)
				using (NetworkStream stream = client.GetStream())
				{
					string head = ReadHead(stream);
					if (head == null) return;
					string[] line = head.Split('\n')[0].Trim().Split(' ');
					byte[] body = null;
					string status = "400 Bad Request";
					if (line.Length >= 2 && (line[0] == "GET" || line[0] == "HEAD"))
					{
						string file = Resolve(line[1]);
						if (file != null && File.Exists(file)) { body = File.ReadAllBytes(file); status = "200 OK"; }
						else status = "404 Not Found";
					}
					body ??= Encoding.ASCII.GetBytes(status);
					byte[] header = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Type: application/octet-stream\r\nContent-Length: " +
						body.Length + "\r\nConnection: close\r\n\r\n");
					stream.Write(header, 0, header.Length);
					if (line.Length < 1 || line[0] != "HEAD") stream.Write(body, 0, body.Length);
					Requests++;
				}
			}
			catch (Exception) { }	// the client went away or the server stopped: nothing to answer
		}

		static string ReadHead(NetworkStream stream)
		{
			var sb = new StringBuilder();
			var one = new byte[1];
			while (sb.Length < 16384)
			{
				if (stream.Read(one, 0, 1) <= 0) return null;
				sb.Append((char)one[0]);
				if (sb.Length >= 4 && sb.ToString(sb.Length - 4, 4) == "\r\n\r\n") return sb.ToString();
			}
			return null;
		}

		/// <summary>The file a request path names inside the folder, or null if it points outside.</summary>
		string Resolve(string target)
		{
			int q = target.IndexOfAny(new[] { '?', '#' });
			if (q >= 0) target = target.Substring(0, q);
			string rel = Uri.UnescapeDataString(target).TrimStart('/');
			string full = Path.GetFullPath(Path.Combine(root, rel));
			return full.StartsWith(root.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar, StringComparison.Ordinal) ? full : null;
		}

		/// <summary>Stops serving and frees the port.</summary>
		public void Stop()
		{
			listener?.Stop();
			thread?.Join(1000);
			listener = null;
			thread = null;
		}

		public void Dispose() => Stop();
	}
}
