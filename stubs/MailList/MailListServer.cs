// Stand-in for the game site's mail-list service and the newsletter web form: subscribers are kept in memory.
using System.Collections.Generic;
using UnityEngine;

namespace MailList {

	public class MailListServer {

		// Subscribed addresses and their fields; the name given on subscribing is under "USERNAME".
		static Dictionary<string, Dictionary<string, string>> Subscribers;

		/// <summary>Registers the server for both hosts, starting with no subscribers.</summary>
		public static void Register() {
			Subscribers = new Dictionary<string, Dictionary<string, string>>();
			WWW.Register("www.game-site.example", Site);
			WWW.Register("newsletter.example", Newsletter);
		}

		static string Subscribe(string prefix, string email, string username) {
			if (!Subscribers.ContainsKey(email)) Subscribers[email] = new Dictionary<string, string>();
			Subscribers[email]["USERNAME"] = username;
			Debug.Log(prefix + ": subscribed " + email + " (" + username + ")");
			return null;
		}

		static string Site(string path, Dictionary<string, string> fields) {
			if (path != "/services/mailchimp.php") return "Not found";
			string email, username, key, value;
			if (!fields.TryGetValue("email", out email) || string.IsNullOrEmpty(email)) return "Missing email";
			if (!fields.TryGetValue("key", out key)) {
				fields.TryGetValue("username", out username);
				return Subscribe("MailList", email, username);
			}
			if (!Subscribers.ContainsKey(email)) return "Unknown address";
			fields.TryGetValue("value", out value);
			Subscribers[email][key] = value;
			Debug.Log("MailList: " + email + " " + key + " = " + value);
			return null;
		}

		static string Newsletter(string path, Dictionary<string, string> fields) {
			if (path != "/subscribe/post") return "Not found";
			string email, username;
			if (!fields.TryGetValue("MERGE0", out email) || string.IsNullOrEmpty(email)) return "Missing email";
			fields.TryGetValue("MERGE1", out username);
			return Subscribe("Newsletter", email, username);
		}
	}
}
