// Stand-in for the Unity engine: WWW. A real HTTP GET on a background thread (through the proxy named by the
// `http_proxy` environment variable, read at each request); `file://` URLs read the file. So that runs repeat,
// the engine waits at the end of each frame for the requests in flight: a request made in one frame is done
// in the next.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading;

namespace UnityEngine
{
	public sealed class WWW
	{
		private static List<WWW> s_Pending = new List<WWW>();
		private static readonly TimeSpan s_Timeout = TimeSpan.FromSeconds(10);

		private string m_Url;
		private Thread m_Thread;
		private bool m_Done;
		private byte[] m_Bytes = new byte[0];
		private string m_Error;
		private Texture2D m_Texture;

		public WWW(string url)
		{
			m_Url = url;
			m_Thread = new Thread(Fetch);
			m_Thread.IsBackground = true;
			m_Thread.Start();
			lock (s_Pending) s_Pending.Add(this);
		}

		public bool isDone { get { return m_Done; } }
		public string error { get { return m_Done ? m_Error : null; } }
		public byte[] bytes { get { return m_Done ? m_Bytes : new byte[0]; } }
		public int bytesDownloaded { get { return bytes.Length; } }
		public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }

		// No image decoding: a blank placeholder texture.
		public Texture2D texture
		{
			get
			{
				if (m_Texture == null)
				{
					m_Texture = new Texture2D();
					m_Texture.name = Path.GetFileNameWithoutExtension(m_Url);
				}
				return m_Texture;
			}
		}

		private void Fetch()
		{
			try
			{
				if (m_Url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
				{
					m_Bytes = File.ReadAllBytes(m_Url.Substring("file://".Length));
					return;
				}
				HttpClientHandler handler = new HttpClientHandler();
				string proxy = Environment.GetEnvironmentVariable("http_proxy");
				if (string.IsNullOrEmpty(proxy)) proxy = Environment.GetEnvironmentVariable("HTTP_PROXY");
				if (!string.IsNullOrEmpty(proxy))
				{
					handler.Proxy = new WebProxy(proxy.Contains("://") ? proxy : "http://" + proxy);
					handler.UseProxy = true;
				}
				else handler.UseProxy = false;
				using (HttpClient client = new HttpClient(handler))
				{
					client.Timeout = s_Timeout;
					using (HttpResponseMessage response = client.Send(new HttpRequestMessage(HttpMethod.Get, m_Url)))
					using (MemoryStream body = new MemoryStream())
					{
						response.Content.ReadAsStream().CopyTo(body);
						m_Bytes = body.ToArray();
						if (!response.IsSuccessStatusCode) m_Error = (int)response.StatusCode + " " + response.ReasonPhrase;
					}
				}
			}
			catch (Exception e)
			{
				m_Bytes = new byte[0];
				Exception inner = e;
				while (inner.InnerException != null) inner = inner.InnerException;
				m_Error = inner.Message;
			}
		}

		internal static void WaitForPending()
		{
			WWW[] pending;
			lock (s_Pending)
			{
				pending = s_Pending.ToArray();
				s_Pending.Clear();
			}
			foreach (WWW w in pending)
			{
				if (!w.m_Thread.Join(s_Timeout + TimeSpan.FromSeconds(1)))
				{
					w.m_Bytes = new byte[0];
					w.m_Error = "Request timeout";
				}
				w.m_Done = true;
			}
		}
	}
}
