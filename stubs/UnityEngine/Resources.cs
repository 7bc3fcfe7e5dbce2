// Stand-in for the Unity engine's Resources and WWW: resources that ship under src/Resources/, and
// web requests, which go out through HttpClient and so through the standard http_proxy setting.
using System;
using System.IO;
using System.Net.Http;

namespace UnityEngine {

	public static class Resources {

		// A blank object when the resource ships with the game, else null.
		public static Object Load (string path) {
			string folder = Path.Combine (AppContext.BaseDirectory, "Resources");
			if (!Directory.Exists (folder) || Directory.GetFiles (folder, path + ".*").Length == 0) {
				return null;
			}
			return Engine.Asset (path);
		}
	}

	// The request is done by the time the coroutine that yields it resumes.
	public class WWW {

		public string error;

		public WWW (string url) {
			try {
				using (HttpClient client = new HttpClient ()) {
					HttpResponseMessage answer = client.GetAsync (url).Result;
					if (!answer.IsSuccessStatusCode) {
						error = (int)answer.StatusCode + " " + answer.ReasonPhrase;
					}
				}
			} catch (Exception e) {
				error = e.GetBaseException ().Message;
			}
		}
	}
}
