// Stand-in for Unity's engine API (UnityEngine.WWW, real HTTP through HttpClient); not Unity.
using System;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		static readonly HttpClient s_client = new HttpClient { Timeout = TimeSpan.FromSeconds(60) };

		readonly CancellationTokenSource m_cancel = new CancellationTokenSource();
		readonly Task m_task;
		byte[] m_bytes = new byte[0];
		string m_error;
		long m_length = -1, m_received;
		AssetBundle m_assetBundle;
		Texture2D m_texture;

		// The request starts at once, as in Unity.
		public WWW(string url) { m_task = Task.Run(() => Fetch(url)); }

		async Task Fetch(string url)
		{
			try
			{
				using (HttpResponseMessage response = await s_client.GetAsync(url, HttpCompletionOption.ResponseHeadersRead, m_cancel.Token))
				{
					if (!response.IsSuccessStatusCode)
						m_error = (int)response.StatusCode + " " + response.ReasonPhrase;
					m_length = response.Content.Headers.ContentLength ?? -1;
					MemoryStream body = new MemoryStream();
					using (Stream stream = await response.Content.ReadAsStreamAsync(m_cancel.Token))
					{
						byte[] buffer = new byte[81920];
						int n;
						while ((n = await stream.ReadAsync(buffer, 0, buffer.Length, m_cancel.Token)) > 0)
						{
							body.Write(buffer, 0, n);
							Interlocked.Add(ref m_received, n);
						}
					}
					m_bytes = body.ToArray();
				}
			}
			catch (Exception e)
			{
				m_error = e.Message;
			}
		}

		// Waits for the answer, so a run does not depend on how fast frames go by against the network:
		// the request ends within the frame that first asks.
		public bool isDone { get { m_task.Wait(); return true; } }

		public float progress
		{
			get
			{
				if (m_task.IsCompleted) return 1f;
				return m_length > 0 ? (float)Interlocked.Read(ref m_received) / m_length : 0f;
			}
		}

		public string error { get { m_task.Wait(); return m_error; } }
		public byte[] bytes { get { m_task.Wait(); return m_bytes; } }

		public AssetBundle assetBundle
		{
			get
			{
				if (m_assetBundle == null) m_assetBundle = AssetBundle.FromBytes(bytes);
				return m_assetBundle;
			}
		}

		// A texture of the image's size (read from a PNG header); Unity's 8x8 stand-in otherwise.
		public Texture2D texture
		{
			get
			{
				if (m_texture == null)
				{
					byte[] b = bytes;
					bool png = b.Length >= 24 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G';
					m_texture = png ? new Texture2D(b[16] << 24 | b[17] << 16 | b[18] << 8 | b[19], b[20] << 24 | b[21] << 16 | b[22] << 8 | b[23]) : new Texture2D(8, 8);
				}
				return m_texture;
			}
		}

		public void Dispose() { if (!m_task.IsCompleted) m_cancel.Cancel(); }
	}
}
