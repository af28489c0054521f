/*
 * A poison spell aimed at table cards: released over a card, it turns that card into a Poison Trap
 * carrying the spell's power and icon; released over nothing, it cancels.
 */
using UnityEngine;

public class PoisonSpell : Spell {

	public void InitSpell()
	{
		if (!isConsumed && isEnabled) {
			SpellCaster.GetInstance ().FocusCardTargets ();
			base.InitSpell ();
		}
	}

	public void ReleaseSpell()
	{
		if (!isConsumed && isEnabled) {
			if (pointer.currentCollider != null) {
				Debug.Log ("Throw Spell!");
				TableCard c = pointer.currentCollider.GetComponent<SpellTarget> ().card;
				c.SwapCard ("Poison", "Poison Trap", power, iconNormal);
				c.special.Poison (1f);
				ParticleController.GetInstance ().Poison (transform.position, pointer.currentCollider.transform.position);

				ConsumeSpell ();
			} else {
				CancelSpell ();
			}
		}
	}
}
