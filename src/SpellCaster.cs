/*
 * Singleton that highlights or clears spell targets, either a fixed list of player targets or the
 * cards in the table grid. Focusing cards skips any card that is done or already swapped, while
 * blurring clears every card.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpellCaster : MonoBehaviour {

    private static SpellCaster instance;
    public List<SpellTarget> playerTargets;

    /// <summary>
    /// Null until Start runs.
    /// </summary>
    public static SpellCaster GetInstance()
    {
        return instance;
    }

    void Start()
    {
        instance = this;
    }

    public void FocusPlayerTargets()
    {
        foreach (SpellTarget target in playerTargets)
        {
            target.FocusTarget();
        }
    }

    public void BlurPlayerTargets()
    {
        foreach (SpellTarget target in playerTargets)
        {
            target.BlurTarget();
        }
    }

    public void FocusCardTargets()
    {
		foreach (TableSlot slot in TableController.GetInstance().grid.slots)
        {
			if (!slot.card.isDone && !slot.card.swapped) {
				slot.card.spellTarget.FocusTarget ();
			}
        }
    }

    public void BlurCardTargets()
    {
		foreach (TableSlot slot in TableController.GetInstance().grid.slots)
        {
            slot.card.spellTarget.BlurTarget();
        }
    }
}
