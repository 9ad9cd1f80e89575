// Stand-in for UnityEngine's WWW (Unity 4 API): a real HTTP GET (or a file read for file:// URLs) run in the
// background; yield it in a coroutine to wait until it is done.
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : CustomYieldInstruction
	{
		static readonly HttpClient s_Client = new HttpClient();

		readonly Task m_Task;
		byte[] m_Bytes;
		string m_Error;

		public WWW(string url)
		{
			m_Task = Task.Run(async () =>
			{
				try
				{
					Uri uri = new Uri(url);
					if (uri.IsFile) { m_Bytes = File.ReadAllBytes(uri.LocalPath); return; }
					using (HttpResponseMessage res = await s_Client.GetAsync(uri))
					{
						m_Bytes = await res.Content.ReadAsByteArrayAsync();
						if (!res.IsSuccessStatusCode) m_Error = (int)res.StatusCode + " " + res.ReasonPhrase;
					}
				}
				catch (Exception e) { m_Error = (e.InnerException ?? e).Message; }
			});
		}

		public bool isDone => m_Task.IsCompleted;
		public override bool keepWaiting => !isDone;

		// null while loading or when all went well.
		public string error => isDone ? m_Error : null;
		public byte[] bytes => isDone && m_Bytes != null ? m_Bytes : new byte[0];
		public string text
		{
			get
			{
				byte[] b = bytes;
				int skip = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
				return Encoding.UTF8.GetString(b, skip, b.Length - skip);
			}
		}

		// Frees what was downloaded.
		public void Dispose() { m_Bytes = null; }

		public void LoadImageIntoTexture(Texture2D tex)
		{
			if (!tex.LoadImage(bytes)) Debug.LogError("WWW: the downloaded data is not an image");
		}
	}
}
