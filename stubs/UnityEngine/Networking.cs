// Stand-in for Unity's UnityEngine.Networking: UnityWebRequest does a real HTTP GET (here the
// request is made when Send is called, so it is done when Send returns), DownloadHandler keeps the
// body, and DownloadHandlerAssetBundle opens it as a bundle (see AssetBundle.cs), checking the CRC
// asked for and keeping it in Caching when a version is given.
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
		public bool isDone { get; private set; }
		public long responseCode { get; private set; }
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

		/// <summary>Makes the request; the operation returned is done.</summary>
		public AsyncOperation Send()
		{
			if (isDone) return new AsyncOperation();
			var bundle = downloadHandler as DownloadHandlerAssetBundle;
			byte[] cached = bundle != null && bundle.version != 0 ? Caching.Get(bundle.bundleName, bundle.version) : null;
			if (cached != null)
			{
				responseCode = 200;
				error = bundle.Receive(cached);
			}
			else
			{
				byte[] body = Fetch();
				if (error == null && downloadHandler != null) error = downloadHandler.Receive(body);
				if (error == null && bundle != null && bundle.version != 0) Caching.Put(bundle.bundleName, bundle.version, body);
			}
			isDone = true;
			return new AsyncOperation();
		}

		byte[] Fetch()
		{
			try
			{
				using (var cts = timeout > 0 ? new CancellationTokenSource(TimeSpan.FromSeconds(timeout)) : new CancellationTokenSource())
				using (HttpResponseMessage response = client.GetAsync(url, cts.Token).GetAwaiter().GetResult())
				{
					responseCode = (long)response.StatusCode;
					byte[] body = response.Content.ReadAsByteArrayAsync(cts.Token).GetAwaiter().GetResult();
					if (responseCode >= 400) error = "HTTP/1.1 " + responseCode + " " + response.ReasonPhrase;
					return body;
				}
			}
			catch (TaskCanceledException) { error = "Request timeout"; }
			catch (HttpRequestException) { error = "Cannot connect to destination host"; }
			catch (Exception ex) when (ex is UriFormatException || ex is InvalidOperationException || ex is ArgumentException) { error = "Malformed URL"; }
			return null;
		}

		public void Dispose() { }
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
