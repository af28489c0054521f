/*
 * Moves a glow marker to a player over one second. When it arrives, that player's turn is switched
 * on, their spells are enabled, any AI is told to play, and an optional callback runs. Play and
 * Stop only control the particles.
 */
using UnityEngine;

public delegate void OnGlowComplete();

public class TurnGlow : MonoBehaviour {

    public ParticleSystem particles;

	private AbstractGoTween tween;
    private Player player;
	private OnGlowComplete onComplete;

	public void Play() {
		this.particles.Play( );
	}
	
	public void Stop() {
		this.particles.Stop( );
	}

    public void Reset() {
        this.transform.localPosition = Vector3.zero;
    }
	
	public void MoveTo(Player p, OnGlowComplete cb = null) {
		// A null callback keeps the one stored earlier, so a previous callback fires again on
		// later moves.
		if( cb != null ) {
			this.onComplete = cb;
		}
        this.player = p;
        if( this.tween != null ) {
            this.tween.destroy( );
        }
        // The tween targets the world position of the player's glow transform, whereas Reset zeros
        // the local position.
        this.tween = Go.to( this.transform, 1f, new GoTweenConfig( ).position( this.player.glow.position ).setEaseType( GoEaseType.QuadInOut ).onComplete( OnMoveComplete ) );
		this.GetComponent<AudioSource>( ).Play( );
    }

    public void OnMoveComplete(AbstractGoTween t) {
        this.player.isTurnOn = true;
        this.player.EnableSpells( );
        if( this.player.ai != null ) {
            this.player.ai.PlayCard( );
        }
		if( this.onComplete != null ) {
			this.onComplete( );
		}
    }
}
