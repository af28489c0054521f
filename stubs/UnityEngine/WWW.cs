// Stand-in for the Unity engine (UnityEngine): WWW and WWWForm, answered at once by the server
// stand-in registered in the process for the URL's host.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	/// <summary>
	/// A server stand-in: null accepts the request, any other text refuses it with that error.
	/// </summary>
	public delegate string WebServer(string path, Dictionary<string, string> fields);

	public class WWWForm {
		internal Dictionary<string, string> fields = new Dictionary<string, string>( );

		public void AddField(string fieldName, string value) {
			this.fields[fieldName] = value;
		}
	}

	public class WWW {
		private static Dictionary<string, WebServer> servers = new Dictionary<string, WebServer>( );

		public string error;

		public static void Register(string host, WebServer server) {
			servers[host] = server;
		}

		public WWW(string url, WWWForm form) {
			Uri uri = new Uri( url );
			WebServer server;
			if( servers.TryGetValue( uri.Host, out server ) ) {
				this.error = server( uri.AbsolutePath, form.fields );
			} else {
				this.error = "Cannot resolve destination host: " + uri.Host;
			}
		}
	}
}
