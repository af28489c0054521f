// Stand-in for the Unity engine (UnityEngine): the frame loop, MonoBehaviour and its coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public class MonoBehaviour : Behaviour {
		internal bool awoken;
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine) {
			return World.Run( this, null, routine );
		}

		public Coroutine StartCoroutine(string methodName) {
			MethodInfo m = this.GetType( ).GetMethod( methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic );
			return World.Run( this, methodName, (IEnumerator)m.Invoke( this, null ) );
		}

		public void StopCoroutine(string methodName) {
			foreach( Coroutine c in World.coroutines ) {
				if( c.owner == this && c.name == methodName ) {
					c.done = true;
				}
			}
		}
	}

	public class YieldInstruction {
	}

	public class WaitForSeconds : YieldInstruction {
		internal float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	public class Coroutine : YieldInstruction {
		internal MonoBehaviour owner;
		internal string name;
		internal IEnumerator routine;
		internal float resumeAt;
		internal int frame;
		internal bool done;
	}

	public static class Time {
		public static float deltaTime;
		public static float time;
	}

	/// <summary>
	/// The engine's world: every object, the components that get Start and Update, the running
	/// coroutines, and the frame that runs them.
	/// </summary>
	public static class World {
		internal static List<GameObject> objects = new List<GameObject>( );
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>( );
		internal static List<Coroutine> coroutines = new List<Coroutine>( );
		internal static List<GameObject> destroyQueue = new List<GameObject>( );
		private static int frame;
		private static Dictionary<Type, MethodInfo[]> methods = new Dictionary<Type, MethodInfo[]>( );

		public static bool quit;

		/// <summary>
		/// Empties the world and sets the clock back to 0.
		/// </summary>
		public static void Reset() {
			foreach( GameObject go in objects ) {
				go.destroyed = true;
				foreach( Component c in go.components ) {
					c.destroyed = true;
				}
			}
			objects.Clear( );
			behaviours.Clear( );
			coroutines.Clear( );
			destroyQueue.Clear( );
			Time.time = 0f;
			Time.deltaTime = 0f;
			Input.mousePosition = Vector3.zero;
			quit = false;
		}

		/// <summary>
		/// Keeps the object and its children out of the running world, to be cloned by Instantiate.
		/// </summary>
		public static void KeepAsPrefab(GameObject go) {
			go.isPrefab = true;
		}

		internal static void Register(Component c) {
			if( c is MonoBehaviour ) {
				behaviours.Add( (MonoBehaviour)c );
			}
		}

		internal static Coroutine Run(MonoBehaviour owner, string name, IEnumerator routine) {
			Coroutine c = new Coroutine { owner = owner, name = name, routine = routine };
			coroutines.Add( c );
			Step( c );
			return c;
		}

		private static void Step(Coroutine c) {
			try {
				c.done = !c.routine.MoveNext( );
			} catch( Exception e ) {
				Debug.LogError( e );
				c.done = true;
			}
			if( c.done ) {
				return;
			}
			WaitForSeconds wait = c.routine.Current as WaitForSeconds;
			// null, a finished WWW or anything else resumes on the next frame.
			c.resumeAt = wait != null ? Time.time + wait.seconds : Time.time;
			c.frame = frame;
		}

		private static bool Runs(MonoBehaviour b) {
			return b.enabled && !b.destroyed && b.gameObject.activeInHierarchy && !b.gameObject.InPrefab( );
		}

		private static void Call(MonoBehaviour b, int which) {
			MethodInfo[] m;
			Type t = b.GetType( );
			if( !methods.TryGetValue( t, out m ) ) {
				m = new MethodInfo[] { Find( t, "Start" ), Find( t, "Update" ), Find( t, "Awake" ) };
				methods[t] = m;
			}
			if( m[which] != null ) {
				try {
					m[which].Invoke( b, null );
				} catch( TargetInvocationException e ) {
					Debug.LogError( e.InnerException );
				}
			}
		}

		private static MethodInfo Find(Type type, string name) {
			for( Type t = type; t != typeof( MonoBehaviour ); t = t.BaseType ) {
				MethodInfo m = t.GetMethod( name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null );
				if( m != null ) {
					return m;
				}
			}
			return null;
		}

		/// <summary>
		/// One frame: the clock advances, components that have not started get Awake, then all of
		/// them Start, every running component gets Update, waiting coroutines resume, and
		/// destroyed objects leave.
		/// </summary>
		public static void Frame(float dt) {
			Time.deltaTime = dt;
			Time.time += dt;
			frame++;
			MonoBehaviour[] current = behaviours.ToArray( );
			foreach( MonoBehaviour b in current ) {
				if( !b.awoken && Runs( b ) ) {
					b.awoken = true;
					Call( b, 2 );
				}
			}
			foreach( MonoBehaviour b in current ) {
				if( !b.started && Runs( b ) ) {
					b.started = true;
					Call( b, 0 );
				}
			}
			foreach( MonoBehaviour b in current ) {
				if( b.started && Runs( b ) ) {
					Call( b, 1 );
				}
			}
			foreach( Coroutine c in coroutines.ToArray( ) ) {
				if( c.done || c.owner.destroyed || !c.owner.gameObject.activeInHierarchy ) {
					c.done = true;
				} else if( frame > c.frame && Time.time >= c.resumeAt - 0.0001f ) {
					Step( c );
				}
			}
			coroutines.RemoveAll( c => c.done );
			foreach( GameObject go in destroyQueue.ToArray( ) ) {
				Remove( go );
			}
			destroyQueue.Clear( );
			behaviours.RemoveAll( b => b.destroyed );
		}

		/// <summary>
		/// Runs frames of 1/60 s for that much game time, at least one.
		/// </summary>
		public static void Run(float seconds) {
			int frames = Math.Max( 1, (int)Math.Round( seconds * 60f ) );
			for( int i = 0; i < frames && !quit; i++ ) {
				Frame( 1f / 60f );
			}
		}

		private static void Remove(GameObject go) {
			if( go.destroyed ) {
				return;
			}
			foreach( Transform child in go.transform.children.ToArray( ) ) {
				Remove( child.gameObject );
			}
			go.transform.SetParent( null, false );
			go.destroyed = true;
			foreach( Component c in go.components ) {
				c.destroyed = true;
			}
			objects.Remove( go );
		}
	}
}
