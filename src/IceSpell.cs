/*
 * An ice spell aimed at players: released over a player target, it freezes that player with the
 * spell's power and plays freeze particles from the spell to the target; released over nothing, it
 * cancels.
 */
using UnityEngine;

public class IceSpell : Spell
{
    public void InitSpell()
    {
		if (!isConsumed && isEnabled) {
			SpellCaster.GetInstance ().FocusPlayerTargets ();
			base.InitSpell ();
		}
    }

    public void ReleaseSpell()
    {
		if (!isConsumed && isEnabled) {
			if (pointer.currentCollider != null) {
				Debug.Log ("Throw Spell!");
				Player p = pointer.currentCollider.GetComponent<SpellTarget> ().player;
				p.FreezePlayer (power);
				ParticleController.GetInstance ().Freeze (transform.position, pointer.currentCollider.transform.position);
				ConsumeSpell ();

			} else {
				CancelSpell ();
			}
		}
    }
}
