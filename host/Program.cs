// The start: builds the scene, runs its frames, and takes the player's clicks and typing as typed
// commands, one a line, from standard input (see README.md).
using System;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Program {

	const float frame = 1f / 60f;

	public static void Main(string[] args) {
		Scene.Build( );
		World.Frame( frame );
		string line;
		while( !World.quit && ( line = Console.ReadLine( ) ) != null ) {
			Run( line );
		}
	}

	/// <summary>
	/// Runs one command, then at least one frame.
	/// </summary>
	public static void Run(string line) {
		string[] parts = line.Trim( ).Split( ' ', 3, StringSplitOptions.RemoveEmptyEntries );
		if( parts.Length == 0 ) {
			return;
		}
		GameObject go = parts.Length > 1 && ( parts[0] == "type" || parts[0] == "send" ) ? Find( parts[1] ) : null;
		switch( parts[0] ) {
			case "type":
				if( go != null ) {
					go.GetComponent<InputField>( ).text = parts.Length > 2 ? parts[2] : "";
				}
				break;
			case "send":
				if( go != null ) {
					Send( go, parts[1], parts.Length > 2 ? parts[2].Split( ' ', StringSplitOptions.RemoveEmptyEntries ) : new string[0] );
				}
				break;
			case "mouse":
				Input.mousePosition = new Vector3( float.Parse( parts[1], CultureInfo.InvariantCulture ), float.Parse( parts[2], CultureInfo.InvariantCulture ), 0 );
				break;
			case "wait":
				World.Run( float.Parse( parts[1], CultureInfo.InvariantCulture ) );
				return;
			case "look":
				Console.Write( Look( ) );
				break;
			case "quit":
				World.quit = true;
				return;
			default:
				Debug.LogError( "Unknown command: " + parts[0] );
				break;
		}
		World.Frame( frame );
	}

	static GameObject Find(string path) {
		GameObject go = GameObject.Find( path );
		if( go == null ) {
			Debug.LogError( "No object " + path );
		}
		return go;
	}

	/// <summary>
	/// Calls the method on the first component of the object, or else of its parents, that has it,
	/// as a button calls its screen's handler. An object under a CanvasGroup that takes no input
	/// gets no event. Sent to an InputField with no argument, a method's string parameter gets the
	/// field's text, as the field's end-edit event hands it on.
	/// </summary>
	static void Send(GameObject go, string path, string[] rest) {
		if( rest.Length == 0 ) {
			Debug.LogError( "send: no method" );
			return;
		}
		string name = rest[0];
		string[] args = rest[1..];
		InputField field = go.GetComponent<InputField>( );
		for( Transform t = go.transform; t != null; t = t.parent ) {
			CanvasGroup g = t.GetComponent<CanvasGroup>( );
			if( g != null && ( !g.interactable || !g.blocksRaycasts ) ) {
				Debug.LogError( path + " takes no input now" );
				return;
			}
		}
		for( Transform t = go.transform; t != null; t = t.parent ) {
			foreach( Component c in t.gameObject.components ) {
				MethodInfo m = Method( c.GetType( ), name, args.Length );
				if( m == null && args.Length == 0 && field != null ) {
					m = Method( c.GetType( ), name, 1 );
					if( m != null && m.GetParameters( )[0].ParameterType == typeof( string ) ) {
						args = new string[] { field.text };
					} else {
						m = null;
					}
				}
				if( m != null ) {
					ParameterInfo[] ps = m.GetParameters( );
					object[] values = new object[ps.Length];
					for( int i = 0; i < ps.Length; i++ ) {
						values[i] = i < args.Length ? Convert( args[i], ps[i].ParameterType ) : ps[i].DefaultValue;
					}
					try {
						m.Invoke( c, values );
					} catch( TargetInvocationException e ) {
						Debug.LogError( e.InnerException );
					}
					return;
				}
			}
		}
		Debug.LogError( "No method " + name + " at " + path );
	}

	/// <summary>
	/// The most derived method of that name that takes that many arguments.
	/// </summary>
	static MethodInfo Method(Type type, string name, int count) {
		for( Type t = type; t != null; t = t.BaseType ) {
			foreach( MethodInfo m in t.GetMethods( BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly ) ) {
				ParameterInfo[] ps = m.GetParameters( );
				if( m.Name == name && ps.Length >= count && Array.FindAll( ps, p => !p.IsOptional ).Length <= count ) {
					return m;
				}
			}
		}
		return null;
	}

	static object Convert(string arg, Type type) {
		if( typeof( Component ).IsAssignableFrom( type ) ) {
			GameObject go = Find( arg );
			return go == null ? null : go.components.Find( c => type.IsInstanceOfType( c ) );
		}
		return System.Convert.ChangeType( arg, type, CultureInfo.InvariantCulture );
	}

	/// <summary>
	/// What is on screen: each visible Text, InputField and RawImage with its path and content.
	/// Visible means active, with no CanvasGroup above it at alpha 0 and no scale 0 above it.
	/// </summary>
	public static string Look() {
		StringBuilder sb = new StringBuilder( );
		foreach( GameObject go in World.objects ) {
			if( go.transform.parent == null && !go.InPrefab( ) ) {
				Look( go.transform, "", sb );
			}
		}
		return sb.ToString( );
	}

	static void Look(Transform t, string path, StringBuilder sb) {
		CanvasGroup g = t.GetComponent<CanvasGroup>( );
		if( !t.gameObject.activeSelf || ( g != null && g.alpha <= 0f ) || Math.Abs( t.localScale.x ) < 0.001f || Math.Abs( t.localScale.y ) < 0.001f ) {
			return;
		}
		path += ( path == "" ? "" : "/" ) + t.name;
		Text text = t.GetComponent<Text>( );
		InputField input = t.GetComponent<InputField>( );
		RawImage img = t.GetComponent<RawImage>( );
		if( text != null && !string.IsNullOrEmpty( text.text ) ) {
			sb.Append( path + ": \"" + text.text.Replace( "\n", " " ) + "\"" + Tint( text.color ) + "\n" );
		}
		if( input != null ) {
			sb.Append( path + ": [" + input.text + "]\n" );
		}
		if( img != null && img.texture != null ) {
			sb.Append( path + ": <" + img.texture.name + ">" + Tint( img.color ) + "\n" );
		}
		for( int i = 0; i < t.childCount; i++ ) {
			Look( t.GetChild( i ), path, sb );
		}
	}

	static string Tint(Color c) {
		return c.r == 1 && c.g == 1 && c.b == 1 && c.a == 1 ? "" : " " + c;
	}
}
