using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The login and register forms. The register form also has an email field; its buttons call
/// Login or Register.
/// </summary>
public class LoginForm : ScreenController {

	public InputField username;
	public InputField email;
	public InputField password;

	public void Login() {
		PlayFabManager.GetInstance( ).Login( this.username.text, this.password.text,
			new PlayFabLoginCallback( this.OnSuccess ),
			new PlayFabErrorCallback( this.OnError ) );
	}

	public void Register() {
		PlayFabManager.GetInstance( ).Register( this.username.text, this.email.text, this.password.text,
			new PlayFabLoginCallback( this.OnSuccess ),
			new PlayFabErrorCallback( this.OnError ) );
	}

	public void OnSuccess(string playFabId, string userName, string displayName) {
		GameController.GetInstance( ).ShowPlayerScreen( );
		PlayerController.GetInstance( ).GetStats( );
		PlayerController.GetInstance( ).UpdateLeaderboard( );
	}

	public void OnError(string msg) {
		Debug.LogError( msg );
	}
}
