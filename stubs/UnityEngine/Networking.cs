// Stand-in for Unity's UnityEngine.Networking: UnityWebRequest does a real HTTP GET, started by
// Send on a worker thread and, as in Unity, seen done on a later frame once the answer is in (the
// body is handed over then, on the player's thread), DownloadHandler keeps the body, and
// DownloadHandlerAssetBundle opens it as a bundle (see AssetBundle.cs), checking the CRC asked for
// and keeping it in Caching when a version is given.
using System;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
	public class UnityWebRequest : IDisposable
	{
		static readonly HttpClient client = new HttpClient(new SocketsHttpHandler { UseProxy = false }) { Timeout = Timeout.InfiniteTimeSpan };

		public string url { get; set; }
		public string method { get; set; } = "GET";
		/// <summary>Seconds before the request gives up; 0 waits as long as it takes.</summary>
		public int timeout { get; set; }
		public DownloadHandler downloadHandler { get; set; }
		public string error { get; private set; }
		public long responseCode { get; private set; }
		Task<(byte[] body, long code, string error)> fetch;	// the request under way (or the cached bundle)
		int sentFrame;
		bool done, fromCache;

		/// <summary>Done from the frame after Send, once the answer is in; the body goes to the handler then.</summary>
		public bool isDone
		{
			get
			{
				if (!done && fetch != null && fetch.IsCompleted && Time.frameCount > sentFrame) Finish();
				return done;
			}
		}
		public float downloadProgress => isDone ? 1f : 0f;

		public UnityWebRequest(string url, DownloadHandler downloadHandler)
		{
			this.url = url;
			this.downloadHandler = downloadHandler;
		}

		public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri, new DownloadHandlerBuffer());
		public static UnityWebRequest GetAssetBundle(string uri) => GetAssetBundle(uri, 0u, 0u);
		public static UnityWebRequest GetAssetBundle(string uri, uint version, uint crc) =>
			new UnityWebRequest(uri, new DownloadHandlerAssetBundle(uri, version, crc));

		/// <summary>Starts the request; the operation returned is done when the request is.</summary>
		public AsyncOperation Send()
		{
			if (fetch == null)
			{
				sentFrame = Time.frameCount;
				var bundle = downloadHandler as DownloadHandlerAssetBundle;
				byte[] cached = bundle != null && bundle.version != 0 ? Caching.Get(bundle.bundleName, bundle.version) : null;
				fromCache = cached != null;
				fetch = fromCache ? Task.FromResult((cached, 200L, (string)null)) : Task.Run(Fetch);
			}
			return new UnityWebRequestAsyncOperation(this);
		}

		void Finish()
		{
			var (body, code, fetchError) = fetch.Result;
			responseCode = code;
			error = fetchError;
			var bundle = downloadHandler as DownloadHandlerAssetBundle;
			if (error == null && downloadHandler != null) error = downloadHandler.Receive(body);
			if (error == null && bundle != null && bundle.version != 0 && !fromCache) Caching.Put(bundle.bundleName, bundle.version, body);
			done = true;
		}

		(byte[], long, string) Fetch()
		{
			long code = 0;
			try
			{
				using (var cts = timeout > 0 ? new CancellationTokenSource(TimeSpan.FromSeconds(timeout)) : new CancellationTokenSource())
				using (HttpResponseMessage response = client.GetAsync(url, cts.Token).GetAwaiter().GetResult())
				{
					code = (long)response.StatusCode;
					byte[] body = response.Content.ReadAsByteArrayAsync(cts.Token).GetAwaiter().GetResult();
					return (body, code, code >= 400 ? "HTTP/1.1 " + code + " " + response.ReasonPhrase : null);
				}
			}
			catch (TaskCanceledException) { return (null, code, "Request timeout"); }
			catch (HttpRequestException) { return (null, code, "Cannot connect to destination host"); }
			catch (Exception ex) when (ex is UriFormatException || ex is InvalidOperationException || ex is ArgumentException) { return (null, code, "Malformed URL"); }
		}

		public void Dispose() { }
	}

	/// <summary>What Send returns: done when its request is.</summary>
	public sealed class UnityWebRequestAsyncOperation : AsyncOperation
	{
		readonly UnityWebRequest request;
		internal UnityWebRequestAsyncOperation(UnityWebRequest request) { this.request = request; }
		public override bool isDone => request.isDone;
	}

	public abstract class DownloadHandler : IDisposable
	{
		public byte[] data { get; private set; }
		public string text => data == null ? null : Encoding.UTF8.GetString(data);

		/// <summary>Takes the body; returns an error, or null.</summary>
		internal virtual string Receive(byte[] body)
		{
			data = body;
			return null;
		}

		public void Dispose() { }
	}

	public sealed class DownloadHandlerBuffer : DownloadHandler { }

	public sealed class DownloadHandlerAssetBundle : DownloadHandler
	{
		internal readonly uint version, crc;
		internal readonly string bundleName;
		public AssetBundle assetBundle { get; private set; }

		public DownloadHandlerAssetBundle(string url, uint version, uint crc)
		{
			this.version = version;
			this.crc = crc;
			string path = url ?? "";
			int q = path.IndexOf('?');
			if (q >= 0) path = path.Substring(0, q);
			bundleName = path.Substring(path.LastIndexOf('/') + 1);
		}

		internal override string Receive(byte[] body)
		{
			base.Receive(body);
			if (crc != 0 && AssetBundle.Crc32(body) != crc)
				return "CRC Mismatch. Provided " + crc + ", calculated " + AssetBundle.Crc32(body) + " from data. Will not load AssetBundle '" + bundleName + "'";
			assetBundle = AssetBundle.FromBytes(body, bundleName);
			return assetBundle == null ? "Failed to decompress data for the AssetBundle '" + bundleName + "'." : null;
		}

		public static AssetBundle GetContent(UnityWebRequest www) => (www.downloadHandler as DownloadHandlerAssetBundle)?.assetBundle;
	}
}
