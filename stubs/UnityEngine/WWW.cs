// Stand-in for Unity's WWW download: reads file:// URLs and plain paths (relative ones from the
// working folder) or fetches http(s) in the background; images decode with StbImageSharp.
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using StbImageSharp;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		static readonly HttpClient http = new HttpClient ();
		readonly string url;
		readonly Task<byte[]> download;
		Texture2D _texture;

		public WWW (string url)
		{
			this.url = url;
			download = Fetch (url);
		}

		static Task<byte[]> Fetch (string url)
		{
			if (url.StartsWith ("http://") || url.StartsWith ("https://")) {
				return http.GetByteArrayAsync (url);
			}
			string path = url.StartsWith ("file://") ? new Uri (url).LocalPath : url;
			return Task.Run (() => File.ReadAllBytes (path));
		}

		public bool isDone {
			get { return download.IsCompleted; }
		}

		/// <summary>
		/// Null while the download runs and after it succeeded.
		/// </summary>
		public string error {
			get { return download.IsFaulted ? download.Exception.GetBaseException ().Message : null; }
		}

		public string text {
			get { return Encoding.UTF8.GetString (download.Result); }
		}

		public Texture2D texture {
			get {
				if (_texture == null) {
					ImageResult image = ImageResult.FromMemory (download.Result);
					_texture = new Texture2D { name = Path.GetFileNameWithoutExtension (url), width = image.Width, height = image.Height };
				}
				return _texture;
			}
		}

		/// <summary>
		/// Nothing native is held here: the downloaded bytes are managed and go with the object.
		/// </summary>
		public void Dispose ()
		{
		}
	}
}
