/*
 * Sends player data to a mailing-list backend through coroutine form posts. It covers registration
 * through the game's service or the list's web form, and single field updates keyed by email. Each
 * request is fire-and-forget: a failure is only logged and no result reaches the caller.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MailChimpManager : MonoBehaviour
{

		private static MailChimpManager instance;

		private string apiEndpoint = "https://www.game-site.example/services/mailchimp.php";

		public MailChimpManager() {}
		
		public static MailChimpManager GetInstance(){
				return instance;
		}
		
		/// <summary>
		/// Until Start has run, GetInstance returns null.
		/// </summary>
		void Start(){
				instance = this;
		}
		
		public void RegisterWithService(string email, string username){
				StartCoroutine(SubmitRegister(email, username));
		}
		
		public void RegisterWithWebForm(string email, string username){
				StartCoroutine(SubmitRegisterForm(email, username));
		}
		
		public void UpdateField(string email, string field, string value){
				StartCoroutine(SubmitField(email, field, value));
		}
		
		IEnumerator SubmitRegister (string email, string username)
		{
				WWWForm form = new WWWForm ();
				form.AddField ("email", email);
				form.AddField ("username", username);
				
				WWW w = new WWW (apiEndpoint, form);
				yield return w;
				// A successful registration is followed by a second request to the same endpoint
				// that stores the username in the UNAME field.
				if (!string.IsNullOrEmpty (w.error)) {
						Debug.LogError (w.error);
				} else {
						UpdateField (email, "UNAME", username);
				}
		}
		
		IEnumerator SubmitRegisterForm (string email, string username)
		{
				WWWForm form = new WWWForm ();
				// The web form takes the email and username as MERGE0 and MERGE1, plus fixed u and
				// id fields.
				form.AddField ("MERGE0", email);
				form.AddField ("MERGE1", username);
				form.AddField ("u", "YOUR_MAILCHIMP_USER_ID");
				form.AddField ("id", "YOUR_MAILCHIMP_LIST_ID");
				
				WWW w = new WWW ("https://newsletter.example/subscribe/post", form);
				yield return w;
				if (!string.IsNullOrEmpty (w.error)) {
						Debug.LogError (w.error);
				}
		}
		
		public IEnumerator SubmitField (string email, string field, string value)
		{
				WWWForm form = new WWWForm ();
				// The server gets the field name as key and its new value as value, for example
				// key LEVEL from LevelUp.
				form.AddField ("email", email);
				form.AddField ("key", field);
				form.AddField ("value", value);
				
				WWW w = new WWW (apiEndpoint, form);
				yield return w;
				if (!string.IsNullOrEmpty (w.error)) {
						Debug.LogError (w.error);
				}
		}
		
		
}
