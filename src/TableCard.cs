/*
 * Represents one face-down card on the table. Hover scales it up, a click during the main player's
 * turn claims it, and high-power cards shake before they flip. Flipping either opens the popup
 * (when the main player picked the card) or hands the card to the current player; then Consume
 * spins and enlarges it, and SetDone settles it showing either its icon or the back. A single
 * tween field is shared by all of these animations, so each step destroys the previous tween
 * before starting its own, while isDone and isShaking decide whether hover and clicks still have
 * an effect.
 */
using UnityEngine;
using UnityEngine.UI;

public class TableCard : MonoBehaviour {

    public string type;
    public string title;
    public int power;
    public Texture2D icon;
    public Texture2D front;
    public Texture2D back;
    public bool isMine;
    public bool isDone;
    public bool swapped;
    /// <summary>
    /// Cards with power at or above this value shake before flipping: power 30 shakes, while power
    /// 24 flips at once.
    /// </summary>
    private int shakeTreshold = 25;
    public ParticleSystem particles;
    public AudioClip audioHover;
    public AudioClip audioConsume;
    public AudioClip audioCharge;
    public Text debugPower;
    public SpellTarget spellTarget;
    public Special special;

    private AudioSource audioSrc;
    private AbstractGoTween tween;
    private Vector3 rotDone = new Vector3(0,0,0);
    private Vector3 rotConsumed = new Vector3(0,90,45);
    private Vector3 scaleDone = new Vector3(1,1,1);
    private Vector3 scaleHover = new Vector3(1.1f,1.1f,1.1f);
    private Vector3 scaleConsumed = new Vector3(1.2f,1.2f,1.2f);
    private bool isShaking;

    void Start() {
        this.audioSrc = this.GetComponent<AudioSource>( );
        this.GetComponent<RawImage>( ).texture = this.front;
    }

    void Update() {
        if( this.debugPower != null ) {
            if( Application.isEditor ) {
                // In the editor the label shows the power, with a (P) prefix for Poison cards such
                // as (P)12; in builds it is blanked every frame.
                this.debugPower.text = ( this.type == "Poison" ? "(P)" : string.Empty ) + this.power;
            } else {
                this.debugPower.text = string.Empty;
            }
        }
    }

    public void OnMouseOver() {
    
        // Hover effects are skipped on finished cards and while the shake runs, so they cannot cut
        // the shake tween short.
        if( ! this.isDone && ! this.isShaking ) {
            if( this.tween != null ) {
                this.tween.destroy( );
            }
            this.tween = Go.to( this.transform, 0.3f, new GoTweenConfig( ).scale( this.scaleHover ).setEaseType( GoEaseType.QuadInOut ) );
            this.audioSrc.clip = this.audioHover;
            this.audioSrc.Play( );
        }
    }

    public void OnMouseLeave() {
    
        if( ! this.isDone && ! this.isShaking ) {
            if( this.tween != null ) {
                this.tween.destroy( );
            }
            this.tween = Go.to( this.transform, 0.3f, new GoTweenConfig( ).scale( this.scaleDone ).setEaseType( GoEaseType.QuadInOut ) );
        }
    }
    

    public void OnClick() {
        // Only the main player can pick, and only on their turn. isTurnOn is cleared right away,
        // so a second click cannot pick another card.
        if( ! this.isDone && TableController.GetInstance( ).mainPlayer.isTurnOn ) {
            // Setting isMine makes FlipIt open the popup instead of giving the card to the current
            // player.
            this.isMine = true;
            TableController.GetInstance( ).mainPlayer.isTurnOn = false;
            if( this.power >= this.shakeTreshold ) {
                this.ShakeIt( );
            } else {
                FlipIt( );
            }
        }
    }

    public void ShakeIt() {
        this.particles.Play( );
        this.isShaking = true;
        if( this.tween != null ) {
            this.tween.destroy( );
        }
        Vector3 scaleSt = new Vector3(1.2f,1.2f,1.2f);
        Vector3 rotSt = new Vector3(0,0,5);
        int iterations = 4;
        // Go.from animates from the enlarged, tilted pose back to the current one with a punch
        // ease, ping-ponging 4 times; FlipIt runs when it ends.
        this.tween = Go.from(this.transform, 0.5f, new GoTweenConfig().scale(scaleSt).localEulerAngles(rotSt).setEaseType(GoEaseType.Punch).setIterations(iterations, GoLoopType.PingPong).onComplete(this.FlipIt));
        this.audioSrc.clip = this.audioCharge;
        this.audioSrc.Play( );
    }

    public void FlipIt(AbstractGoTween t = null) {
        this.particles.Stop( );
        this.isShaking = false;
        // The main player's picks go through the popup to be equipped or destroyed; other picks go
        // straight to the current player.
        if( this.isMine ) {
            TableController.GetInstance( ).popup.SetCard( this );
            TableController.GetInstance( ).popup.Show( 1 );
        } else {
            TableController.GetInstance( ).GetCurrentPlayer( ).AddItem( this );
        }
        this.Consume( );
    }

    /// <summary>
    /// AI picks skip the turn check and do not set isMine, so after a Reset FlipIt adds the card to
    /// the current player.
    /// </summary>
    public void AIPick() {
        if( this.power >= this.shakeTreshold ) {
            this.ShakeIt( );
        } else {
            FlipIt( );
        }
    }

    /// <summary>
    /// Clears the card's data and flags so it can be dealt again, and restores its rotation and
    /// front texture.
    /// </summary>
    public void Reset() {
        this.type = string.Empty;
        this.title = string.Empty;
        this.power = 0;
        this.isDone = false;
        this.isMine = false;
        this.transform.localEulerAngles = this.rotDone;
        this.GetComponent<RawImage>( ).texture = this.front;
    }

    public void Consume(bool anim = true) {
        this.isDone = true;
        if( this.tween != null ) {
            this.tween.destroy( );
        }
        // isDone is set before animating, which blocks further hover and clicks; SetDone runs when
        // this tween ends.
        this.tween = Go.to( this.transform, 0.5f, new GoTweenConfig( ).localEulerAngles( this.rotConsumed ).scale( this.scaleConsumed ).setEaseType( GoEaseType.BackOut ).onComplete( this.SetDone ) );
        // Passing anim as false skips the particle burst and sound, but the consume and settle
        // tweens still play.
        if( anim ) {
            ParticleController.GetInstance( ).Liberate( this.transform.position );
            this.audioSrc.clip = this.audioConsume;
            this.audioSrc.Play( );
        }
    }

    public void SetDone(AbstractGoTween t = null) {
        if( this.special != null ) {
            this.special.Hide();
        }
        // Cards kept by the main player end up showing their icon; cards taken by others show the
        // back.
        if( this.isMine ) {
            this.GetComponent<RawImage>( ).texture = this.icon;
        } else {
            this.GetComponent<RawImage>( ).texture = this.back;
        }
        if( this.tween != null ) {
            this.tween.destroy( );
        }
        this.tween = Go.to( this.transform, 0.5f, new GoTweenConfig( ).localEulerAngles( this.rotDone ).scale( this.scaleDone ).setEaseType( GoEaseType.BackInOut ) );
    }

    /// <summary>
    /// The tween is destroyed first so Go stops driving a transform that is about to be destroyed.
    /// </summary>
    public void Destroy() {
        if( this.tween != null ) {
            this.tween.destroy( );
        }
        if( this.special != null ) {
            this.special.Kill( );
        }
        Destroy(this.gameObject);
    }

    /// <summary>
    /// Replaces the card's content and marks it as swapped; the textures other than the icon, and
    /// isDone, are left untouched.
    /// </summary>
    public void SwapCard(string stype, string stitle, int spower, Texture2D sicon) {
        this.swapped = true;
        this.type = stype;
        this.title = stitle;
        this.icon = sicon;
        this.power = spower;
    }
}
