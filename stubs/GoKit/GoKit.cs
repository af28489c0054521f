// Small working replacement of the GoKit tween library: Go.to/Go.from tweens of Transform scale,
// rotation and position and of float/Color members by name, with eases, delay, loops and
// onComplete, advanced each frame by Time.deltaTime from one runner object.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public enum GoEaseType { Linear, QuadIn, QuadInOut, QuintInOut, BackIn, BackOut, BackInOut, BounceOut, Punch }

public enum GoLoopType { RestartFromBeginning, PingPong }

public class Go : MonoBehaviour {

	private static Go runner;
	private List<AbstractGoTween> tweens = new List<AbstractGoTween>( );

	/// <summary>
	/// Tweens the config's properties from their values when the tween starts (after its delay)
	/// to the config's values.
	/// </summary>
	public static AbstractGoTween to(object target, float duration, GoTweenConfig config) {
		return Add( new GoTween( target, duration, config, false ) );
	}

	/// <summary>
	/// Tweens from the config's values back to the values now, which are read here. The start
	/// value is set at once.
	/// </summary>
	public static AbstractGoTween from(object target, float duration, GoTweenConfig config) {
		return Add( new GoTween( target, duration, config, true ) );
	}

	private static AbstractGoTween Add(GoTween t) {
		if( runner == null ) {
			runner = new GameObject( "GoKit" ).AddComponent<Go>( );
		}
		runner.tweens.Add( t );
		return t;
	}

	private void Update() {
		foreach( AbstractGoTween t in this.tweens.ToArray( ) ) {
			if( t.Step( Time.deltaTime ) == false ) {
				this.tweens.Remove( t );
			}
		}
	}
}

public class GoTweenConfig {

	internal List<GoProp> props = new List<GoProp>( );
	internal GoEaseType ease = GoEaseType.Linear;
	internal float delay;
	internal int iterations = 1;
	internal GoLoopType loopType = GoLoopType.RestartFromBeginning;
	internal Action<AbstractGoTween> complete;

	public GoTweenConfig scale(Vector3 end, bool isRelative = false) {
		return this.Prop( "localScale", end, isRelative );
	}

	public GoTweenConfig localEulerAngles(Vector3 end, bool isRelative = false) {
		return this.Prop( "localEulerAngles", end, isRelative );
	}

	public GoTweenConfig position(Vector3 end, bool isRelative = false) {
		return this.Prop( "position", end, isRelative );
	}

	public GoTweenConfig floatProp(string name, float end, bool isRelative = false) {
		return this.Prop( name, end, isRelative );
	}

	public GoTweenConfig colorProp(string name, Color end, bool isRelative = false) {
		return this.Prop( name, end, isRelative );
	}

	public GoTweenConfig setEaseType(GoEaseType easeType) {
		this.ease = easeType;
		return this;
	}

	public GoTweenConfig setDelay(float seconds) {
		this.delay = seconds;
		return this;
	}

	// n legs of the tween's duration each; -1 repeats forever.
	public GoTweenConfig setIterations(int n, GoLoopType loopType = GoLoopType.RestartFromBeginning) {
		this.iterations = n;
		this.loopType = loopType;
		return this;
	}

	public GoTweenConfig onComplete(Action<AbstractGoTween> action) {
		this.complete = action;
		return this;
	}

	private GoTweenConfig Prop(string name, object end, bool isRelative) {
		this.props.Add( new GoProp { name = name, type = end.GetType( ), end = GoProp.Split( end ), rel = isRelative } );
		return this;
	}
}

// One tweened member; values are float arrays (1, 3 or 4 parts) so one lerp serves all.
internal class GoProp {

	public string name;
	public Type type;
	public float[] end, a, b;
	public bool rel;

	public static float[] Split(object v) {
		if( v is Vector3 p ) {
			return new float[] { p.x, p.y, p.z };
		}
		if( v is Color c ) {
			return new float[] { c.r, c.g, c.b, c.a };
		}
		return new float[] { Convert.ToSingle( v ) };
	}

	public object Join(float[] f) {
		if( this.type == typeof( Vector3 ) ) {
			return new Vector3( f[0], f[1], f[2] );
		}
		if( this.type == typeof( Color ) ) {
			return new Color( f[0], f[1], f[2], f[3] );
		}
		return f[0];
	}

	public float[] Read(object target) {
		if( target is Transform t && this.type == typeof( Vector3 ) ) {
			switch( this.name ) {
				case "localScale": return Split( t.localScale );
				case "localEulerAngles": return Split( t.localEulerAngles );
				case "position": return Split( t.position );
			}
		}
		Type ty = target.GetType( );
		PropertyInfo p = ty.GetProperty( this.name );
		return Split( p != null ? p.GetValue( target ) : ty.GetField( this.name ).GetValue( target ) );
	}

	public void Write(object target, float[] f) {
		object v = this.Join( f );
		if( target is Transform t && this.type == typeof( Vector3 ) ) {
			switch( this.name ) {
				case "localScale": t.localScale = (Vector3)v; return;
				case "localEulerAngles": t.localEulerAngles = (Vector3)v; return;
				case "position": t.position = (Vector3)v; return;
			}
		}
		Type ty = target.GetType( );
		PropertyInfo p = ty.GetProperty( this.name );
		if( p != null ) {
			p.SetValue( target, v );
		} else {
			ty.GetField( this.name ).SetValue( target, v );
		}
	}

	// a: the value now; b: the config's value (plus a when relative).
	public void Begin(object target) {
		this.a = this.Read( target );
		this.b = (float[])this.end.Clone( );
		for( int i = 0; this.rel && i < this.b.Length; i++ ) {
			this.b[i] += this.a[i];
		}
	}

	public void Set(object target, bool toB, float e) {
		float[] p = toB ? this.a : this.b, q = toB ? this.b : this.a, f = new float[p.Length];
		for( int i = 0; i < f.Length; i++ ) {
			f[i] = e == 1 ? q[i] : p[i] + ( q[i] - p[i] ) * e;
		}
		this.Write( target, f );
	}
}

public abstract class AbstractGoTween {

	protected bool dead;

	/// <summary>
	/// Stops the tween where it is; onComplete is not called.
	/// </summary>
	public void destroy() {
		this.dead = true;
	}

	// Advances by dt seconds; false once the tween is over.
	internal abstract bool Step(float dt);
}

/// <summary>
/// Leg k of a to-tween goes now-to-config, and with PingPong every odd leg comes back. A
/// from-tween walks the same path backwards, so its last leg always lands on the 'now' values.
/// </summary>
public class GoTween : AbstractGoTween {

	private object target;
	private float duration;
	private GoTweenConfig cfg;
	private bool isFrom, started;
	private double time;

	public GoTween(object target, float duration, GoTweenConfig config, bool isFrom) {
		this.target = target;
		this.duration = duration;
		this.cfg = config;
		this.isFrom = isFrom;
		if( isFrom ) {
			this.Start( );
		}
	}

	private void Start() {
		this.started = true;
		foreach( GoProp p in this.cfg.props ) {
			p.Begin( this.target );
			p.Set( this.target, this.TowardB( 0 ), 0 );
		}
	}

	private bool TowardB(long leg) {
		int n = this.cfg.iterations;
		if( this.cfg.loopType == GoLoopType.RestartFromBeginning ) {
			return !this.isFrom;
		}
		if( this.isFrom && n > 0 ) {
			leg = n - 1 - leg;
		}
		return ( leg % 2 == 0 ) != this.isFrom;
	}

	internal override bool Step(float dt) {
		if( this.dead ) {
			return false;
		}
		this.time += dt;
		double t = this.time - this.cfg.delay + 1e-5;
		if( t < 0 ) {
			return true;
		}
		if( this.started == false ) {
			this.Start( );
		}
		int n = this.cfg.iterations;
		double d = Math.Max( this.duration, 1e-4f );
		long leg = (long)( t / d );
		bool over = n >= 0 && leg >= n;
		if( over ) {
			leg = Math.Max( n - 1, 0 );
		}
		float e = over ? 1 : Ease( this.cfg.ease, (float)Math.Min( t / d - leg, 1 ) );
		foreach( GoProp p in this.cfg.props ) {
			p.Set( this.target, this.TowardB( leg ), e );
		}
		if( over ) {
			this.dead = true;
			this.cfg.complete?.Invoke( this );
		}
		return !over;
	}

	// Every curve has f(0) = 0 and f(1) = 1.
	private static float Ease(GoEaseType ease, float t) {
		const float s = 1.70158f;
		switch( ease ) {
			case GoEaseType.QuadIn: return t * t;
			case GoEaseType.QuadInOut: return t < 0.5f ? 2 * t * t : 1 - 2 * ( 1 - t ) * ( 1 - t );
			case GoEaseType.QuintInOut: return t < 0.5f ? 16 * (float)Math.Pow( t, 5 ) : 1 - 16 * (float)Math.Pow( 1 - t, 5 );
			case GoEaseType.BackIn: return t * t * ( ( s + 1 ) * t - s );
			case GoEaseType.BackOut: return 1 - Ease( GoEaseType.BackIn, 1 - t );
			case GoEaseType.BackInOut: return t < 0.5f ? Ease( GoEaseType.BackIn, 2 * t ) / 2 : 1 - Ease( GoEaseType.BackIn, 2 - 2 * t ) / 2;
			case GoEaseType.BounceOut:
				if( t < 1 / 2.75f ) {
					return 7.5625f * t * t;
				}
				if( t < 2 / 2.75f ) {
					t -= 1.5f / 2.75f;
					return 7.5625f * t * t + 0.75f;
				}
				if( t < 2.5f / 2.75f ) {
					t -= 2.25f / 2.75f;
					return 7.5625f * t * t + 0.9375f;
				}
				t -= 2.625f / 2.75f;
				return 7.5625f * t * t + 0.984375f;
			case GoEaseType.Punch: return 1 - (float)( Math.Pow( 1 - t, 3 ) * Math.Cos( 6 * Math.PI * t ) );
			default: return t;
		}
	}
}
