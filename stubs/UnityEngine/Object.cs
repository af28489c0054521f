// Stand-in for the Unity engine (UnityEngine): objects, components and transforms kept in memory.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		internal bool destroyed;
		private string objectName;

		public virtual string name {
			get { return this.objectName; }
			set { this.objectName = value; }
		}

		// As in Unity, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b) {
			bool aNull = (object)a == null || a.destroyed;
			bool bNull = (object)b == null || b.destroyed;
			if( aNull || bNull ) {
				return aNull && bNull;
			}
			return ReferenceEquals( a, b );
		}

		public static bool operator !=(Object a, Object b) {
			return !( a == b );
		}

		public override bool Equals(object o) {
			return ReferenceEquals( this, o );
		}

		public override int GetHashCode() {
			return base.GetHashCode( );
		}

		/// <summary>
		/// The object and its children leave the world at the end of the frame.
		/// </summary>
		public static void Destroy(GameObject go) {
			// Only game objects can be queued here, with no delay; Unity's Destroy also takes
			// components and assets and an optional delay in seconds.
			World.destroyQueue.Add( go );
		}

		/// <summary>
		/// Clones the game object with its children and components. Fields are copied, and references to
		/// objects inside the original point at their clones. The clone is an active root.
		/// </summary>
		public static T Instantiate<T>(T original) where T : Object {
			// A component passed in fails this cast, where Unity would clone its game object and
			// return the copied component; Unity also leaves a clone of an inactive original
			// inactive.
			GameObject go = (GameObject)(Object)original;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>( );
			GameObject clone = go.CloneTree( map );
			clone.SetActive( true );
			foreach( Object o in map.Values ) {
				if( o is Component ) {
					( (Component)o ).Remap( map );
				}
			}
			return (T)map[original];
		}

		internal Object CloneObject() {
			// MemberwiseClone copies every field, non-serialized ones included, and Remap rebuilds
			// only lists of engine objects, so other lists, arrays and class instances stay shared
			// with the original, unlike Unity's copy of serialized fields.
			Object o = (Object)this.MemberwiseClone( );
			o.destroyed = false;
			return o;
		}
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component>( );
		internal bool isPrefab;
		private bool active = true;

		public GameObject(string name) {
			this.name = name;
			this.AddComponent<Transform>( );
			World.objects.Add( this );
		}

		public Transform transform {
			get { return (Transform)this.components[0]; }
		}

		public bool activeSelf {
			get { return this.active; }
		}

		public bool activeInHierarchy {
			get { return this.active && !this.destroyed && ( this.transform.parent == null || this.transform.parent.gameObject.activeInHierarchy ); }
		}

		public void SetActive(bool value) {
			this.active = value;
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = new T( );
			c.gameObject = this;
			if( c is Transform ) {
				// A RectTransform takes the plain Transform's place.
				if( this.components.Count > 0 ) {
					Transform old = this.transform;
					Transform t = (Transform)(Component)c;
					t.localPosition = old.localPosition;
					t.SetParent( old.parent, false );
					old.SetParent( null, false );
					foreach( Transform child in old.children.ToArray( ) ) {
						child.SetParent( t, false );
					}
					this.components[0] = t;
				} else {
					this.components.Add( c );
				}
			} else {
				this.components.Add( c );
				World.Register( c );
			}
			return c;
		}

		public T GetComponent<T>() {
			foreach( Component c in this.components ) {
				if( c is T ) {
					return (T)(object)c;
				}
			}
			return default( T );
		}

		/// <summary>
		/// Finds an active object in the world by name, or by a path of names separated by '/'
		/// whose last names are the object's and its parents'.
		/// </summary>
		public static GameObject Find(string path) {
			string[] names = path.Trim( '/' ).Split( '/' );
			foreach( GameObject go in World.objects ) {
				if( go.activeInHierarchy && !go.InPrefab( ) && go.EndsWith( names ) ) {
					return go;
				}
			}
			return null;
		}

		internal bool EndsWith(string[] names) {
			Transform t = this.transform;
			for( int i = names.Length - 1; i >= 0; i-- ) {
				if( t == null || t.gameObject.name != names[i] ) {
					return false;
				}
				t = t.parent;
			}
			return true;
		}

		internal bool InPrefab() {
			Transform t = this.transform;
			while( t.parent != null ) {
				t = t.parent;
			}
			return t.gameObject.isPrefab;
		}

		internal GameObject CloneTree(Dictionary<Object, Object> map) {
			GameObject g = new GameObject( this.name );
			g.active = this.active;
			map[this] = g;
			g.components.Clear( );
			foreach( Component c in this.components ) {
				Component cc = (Component)c.CloneObject( );
				cc.gameObject = g;
				map[c] = cc;
				g.components.Add( cc );
				if( cc is Transform ) {
					( (Transform)cc ).children = new List<Transform>( );
					( (Transform)cc ).parentTransform = null;
				} else {
					World.Register( cc );
				}
			}
			foreach( Transform child in this.transform.children ) {
				child.gameObject.CloneTree( map ).transform.SetParent( g.transform, false );
			}
			return g;
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public override string name {
			get { return this.gameObject.name; }
			set { this.gameObject.name = value; }
		}

		public Transform transform {
			get { return this.gameObject.transform; }
		}

		public T GetComponent<T>() {
			return this.gameObject.GetComponent<T>( );
		}

		/// <summary>
		/// Points the clone's references to objects inside the original at their clones.
		/// </summary>
		internal void Remap(Dictionary<Object, Object> map) {
			for( Type t = this.GetType( ); t != typeof( Component ) && t != typeof( Transform ); t = t.BaseType ) {
				foreach( FieldInfo f in t.GetFields( BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly ) ) {
					object v = f.GetValue( this );
					Object mapped;
					if( v is Object && map.TryGetValue( (Object)v, out mapped ) ) {
						f.SetValue( this, mapped );
					} else if( v is IList && f.FieldType.IsGenericType && typeof( Object ).IsAssignableFrom( f.FieldType.GetGenericArguments( )[0] ) ) {
						IList list = (IList)Activator.CreateInstance( f.FieldType );
						foreach( Object o in (IList)v ) {
							list.Add( o != null && map.ContainsKey( o ) ? map[o] : o );
						}
						f.SetValue( this, list );
					}
				}
			}
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class Transform : Component {
		internal Transform parentTransform;
		internal List<Transform> children = new List<Transform>( );
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Vector3 localEulerAngles;

		public Transform parent {
			get { return this.parentTransform; }
			set { this.SetParent( value ); }
		}

		public int childCount {
			get { return this.children.Count; }
		}

		public Transform GetChild(int i) {
			return this.children[i];
		}

		public void SetParent(Transform p, bool worldPositionStays = true) {
			Vector3 pos = this.position;
			if( this.parentTransform != null ) {
				this.parentTransform.children.Remove( this );
			}
			this.parentTransform = p;
			if( p != null ) {
				p.children.Add( this );
			}
			if( worldPositionStays ) {
				this.position = pos;
			}
		}

		public Vector3 position {
			// World position is the sum of local positions up the parent chain, ignoring parents'
			// scale and rotation, which Unity applies.
			get { return this.parentTransform == null ? this.localPosition : this.parentTransform.position + this.localPosition; }
			set { this.localPosition = this.parentTransform == null ? value : value - this.parentTransform.position; }
		}

		public Quaternion rotation {
			// Only this transform's own angles, not combined with its parents' as Unity's world
			// rotation is.
			get { return Quaternion.Euler( this.localEulerAngles.x, this.localEulerAngles.y, this.localEulerAngles.z ); }
			set { this.localEulerAngles = value.eulerAngles; }
		}
	}

	public class RectTransform : Transform {
		public Vector2 sizeDelta;
		public Vector2 pivot = new Vector2( 0.5f, 0.5f );

		public Vector2 anchoredPosition {
			get { return new Vector2( this.localPosition.x, this.localPosition.y ); }
			set { this.localPosition = new Vector3( value.x, value.y, this.localPosition.z ); }
		}
	}
}
