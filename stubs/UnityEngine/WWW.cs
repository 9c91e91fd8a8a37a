// Stand-in for the Unity engine (3.x-era API): downloads (http, https, file:// and local paths) on a background task.
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW
	{
		static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
		readonly string address;
		volatile bool done;
		byte[] data = new byte[0];
		string err;

		public WWW(string url)
		{
			address = url ?? "";
			Task.Run(() => Fetch());
		}
		void Fetch()
		{
			try {
				Uri u;
				if (Uri.TryCreate(address, UriKind.Absolute, out u) && (u.Scheme == "http" || u.Scheme == "https")) {
					using (HttpResponseMessage r = http.GetAsync(u).GetAwaiter().GetResult()) {
						byte[] b = r.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
						if (r.IsSuccessStatusCode) data = b;
						else err = (int)r.StatusCode + " " + r.ReasonPhrase;
					}
				} else {
					string p = u != null && u.IsFile ? u.LocalPath : address;
					data = File.ReadAllBytes(p);
				}
			} catch (Exception e) {
				err = e is FileNotFoundException || e is DirectoryNotFoundException ? "Couldn't open file " + address : e.Message;
				if (string.IsNullOrEmpty(err)) err = e.GetType().Name;
			}
			done = true;
		}

		public bool isDone { get { return done; } }
		// null until done, then null on success or the reason it failed
		public string error { get { return done ? err : null; } }
		public string text
		{
			get {
				if (!done) return "";
				string s = Encoding.UTF8.GetString(data);
				return s.Length > 0 && s[0] == '\uFEFF' ? s.Substring(1) : s;
			}
		}
	}
}
