/*
 * Swaps the displayed monster with a shrink-and-grow animation. SwapMonster stores the monster and
 * calls Hide, whose scale tween completes into SwapImage. SwapImage writes power, title and
 * texture, then calls Show to grow the card back and fade the title in.
 */
using UnityEngine;
using UnityEngine.UI;
using Parse;

public class MainMonster : MonoBehaviour {
	public RawImage img;
	public CanvasGroup titleGrp;
	public Text power;
	public Text title;

	private Monster monster;
	private AbstractGoTween tween;
	private AbstractGoTween titleTween;
	private Vector3 normalScale = new Vector3(1f, 1f, 1f);
	private Vector3 hiddenScale = Vector3.zero;

	public void SwapMonster(Monster m) {
		// SwapImage reads this field only when the shrink finishes, so the new texture is applied
		// while the card sits at zero scale.
		monster = m;
		Hide ();
	}

	public void Hide() {
		if (tween != null) {
			tween.destroy();
		}
		
		tween = Go.to (transform, 0.5f, new GoTweenConfig().scale(hiddenScale).setEaseType(GoEaseType.BackIn).onComplete(SwapImage));
		
		if (titleTween != null) {
			titleTween.destroy();
		}
		
		// The title group fades alongside the shrink, but only the scale tween triggers the swap.
		titleTween = Go.to (titleGrp, 0.5f, new GoTweenConfig().floatProp("alpha", 0f));

	}

	public void SwapImage(AbstractGoTween t) {
		power.text = monster.power.ToString ();
		title.text = monster.title;
		img.texture = monster.mainTexture;
		Show ();
	}
	
	public void Show() {
		if (tween != null) {
			tween.destroy();
		}
		
		tween = Go.to (transform, 0.5f, new GoTweenConfig().scale(normalScale).setEaseType(GoEaseType.BackOut));

		if (titleTween != null) {
			titleTween.destroy();
		}
		
		titleTween = Go.to (titleGrp, 0.5f, new GoTweenConfig().floatProp("alpha", 1f));

		// Colours come from the table's theme on every Show, so a theme change applies from the
		// next swap.
		title.color = TableController.GetInstance ().theme.textColor;
		power.color = TableController.GetInstance ().theme.textColor;
	}
}
