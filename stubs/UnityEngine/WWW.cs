// Stand-in for the Unity engine: WWW. Reads file URLs and plain paths from disk at once; any
// other scheme gives an error, as there is no network here.
using System;
using System.IO;

namespace UnityEngine {

	public class WWW {

		public WWW (string url) {
			try {
				if (url.StartsWith ("file://")) {
					url = new Uri (url).LocalPath;
				} else if (url.Contains ("://")) {
					throw new IOException ("no network: " + url);
				}
				bytes = File.ReadAllBytes (url);
			} catch (Exception e) {
				error = e.Message;
			}
		}

		public bool isDone {
			get { return true; }
		}

		public string error { get; private set; }

		public byte[] bytes { get; private set; }

		public static string EscapeURL (string s) {
			return Uri.EscapeDataString (s);
		}
	}
}
