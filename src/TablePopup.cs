/*
 * Shows the card the main player picked and offers to equip or destroy it. SetCard fills in the
 * icon, title and power and decides which button is usable. Poison cards poison the player at once
 * and allow only destroying. Cards that fill an empty slot or beat the weakest equipped item allow
 * only equipping. Any other card allows only destroying. Show and Hide scale the popup in and out,
 * and isVisible makes both buttons do nothing from the moment Hide starts.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class TablePopup : MonoBehaviour {

    public TableCard card;
    public RawImage icon;
    public Text title;
    public Text label;
    public Text power;
    public Color colorNormal;
    public Color colorPoison;
	public ImgButton destroyBtn;
	public ImgButton equipBtn;
    public AudioClip audioAnim;
    public AudioClip audioDestroy;

	private bool isVisible;
	private AudioSource audioSrc;
    private AbstractGoTween tween;
    private Vector3 hiddenScale = Vector3.zero;
    private Vector3 visibleScale = new Vector3(1,1,1);

	void Start() {
		this.audioSrc = this.GetComponent<AudioSource>();
		this.transform.localScale = this.hiddenScale;
	}

    public void SetCard(TableCard c) {
        this.card = c;
        this.icon.texture = this.card.icon;
        this.title.text = this.card.title;
        this.power.text = this.card.power.ToString();
        this.label.text = "Power";
        this.power.color = this.colorNormal;
        // Destroy starts unlocked and is locked only in the equip branches below, so exactly one
        // of the two buttons ends up usable.
        this.destroyBtn.Unlock();

        if( this.card.type == "Poison" ) {
            this.equipBtn.Lock();
            // Poison is applied as soon as the popup is filled in, before the player presses
            // anything.
            TableController.GetInstance().mainPlayer.PoisonPlayer(this.card.power);
            this.label.text = "Poison";
            this.power.color = this.colorPoison;
        } else if( TableController.GetInstance().mainPlayer.IsEmptyItemSlot() == true ) {
            this.equipBtn.Unlock();
			this.destroyBtn.Lock();
        } else if( TableController.GetInstance().mainPlayer.GetLowestItemPower() < this.card.power ) {
            this.equipBtn.Unlock();
			this.destroyBtn.Lock();
        } else {
            this.equipBtn.Lock();
        }
    }

    public void Show(float delay = 0) {
		this.isVisible = true;
		if( this.tween != null ) {
			this.tween.destroy( );
		}
        this.tween = Go.to( this.transform, 0.5f, new GoTweenConfig( ).scale( this.visibleScale ).setEaseType( GoEaseType.BackInOut ).setDelay( delay ) );
		// The sound starts 0.2 seconds before the scale tween; with TableCard's Show(1), that is
		// 0.8 seconds after the call.
		this.StartCoroutine( this.DelayedAudio( delay - 0.2f ) );
        AnalyticsController.GetInstance( ).TrackPageView( "/Table/CardPick" );
    }

	public IEnumerator DelayedAudio(float delay) {	
		yield return new WaitForSeconds( delay );
		this.audioSrc.clip = this.audioAnim;
		this.audioSrc.Play( );
	}

    public void Hide() {
		this.isVisible = false;
		if( this.tween != null ) {
			this.tween.destroy( );
		}
		this.tween = Go.to( this.transform, 0.3f, new GoTweenConfig( ).scale( this.hiddenScale ).setEaseType( GoEaseType.BackOut ) );
    }

    public void EquipCard() {

		if( this.isVisible == true ) {
			this.Hide( );
			TableController.GetInstance( ).mainPlayer.AddItem( this.card );
			this.audioSrc.clip = this.audioAnim;
			this.audioSrc.Play( );
		}
    }

    public void DestroyCard() {
		
		if( this.isVisible == true ) {
			this.Hide( );
			this.audioSrc.clip = this.audioDestroy;
			this.audioSrc.Play( );
			// No next turn is started once the main player's game is over.
			if( TableController.GetInstance( ).mainPlayer.isGameOver == false ) {
				TableController.GetInstance( ).NextTurn( );
			}
		}
    }

}
