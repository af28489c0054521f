/*
 * Base behaviour for a single-use spell button. InitSpell shows the pointer, fades the icon and
 * plays a sound, CancelSpell reverses that, and ConsumeSpell marks the spell as used until
 * ResetSpell is called. Subclasses provide their own InitSpell and ReleaseSpell, which focus
 * targets and call these base steps. Every colour change goes through one tween field, destroyed
 * before a new one starts, so two tweens never compete over the colour.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class Spell : MonoBehaviour {

    [Header("Spell Settings")]
    public string title;
    public int power;
    public int cooldown;
    /// <summary>
    /// Casting needs both flags to allow it: a consumed or disabled spell ignores InitSpell.
    /// </summary>
    public bool isConsumed = false;
    public bool isEnabled;

    [Header("Elements")]
    public RawImage img;
    public Texture2D iconNormal;
    public Texture2D iconLocked;
    public Texture2D iconConsumed;
    public SpellPointer pointer;
    public AudioSource audioSrc;

    [Header("Colors")]
    public Color colorNormal;
    public Color colorFaded;

    [Header("Audio")]
    public AudioClip audioInit;
    public AudioClip audioCancel;

    private AbstractGoTween colorTween;

    void Start()
    {
        img.texture = iconNormal;
        if (audioSrc == null) audioSrc = GetComponent<AudioSource>();
    }

	public void InitSpell()
    {
		if (!isConsumed && isEnabled) {
			pointer.Show ();
			if (colorTween != null) colorTween.destroy ();
			colorTween = Go.to (img, 0.5f, new GoTweenConfig ().colorProp ("color", colorFaded));

			audioSrc.clip = audioInit;
			audioSrc.Play ();
		}
    }

    public void ReleaseSpell()
    {
        CancelSpell();
    }

    public void CancelSpell()
    {
        pointer.Hide();

        if (colorTween != null) colorTween.destroy();
        colorTween = Go.to(img, 0.5f, new GoTweenConfig().colorProp("color", colorNormal));

        BlurTargets();
        audioSrc.clip = audioCancel;
        audioSrc.Play();
    }

    public void ConsumeSpell()
    {
        img.texture = iconConsumed;
        isConsumed = true;
        pointer.Hide();
        BlurTargets();
    }

    public void BlurTargets()
    {
        // Chooses whether player or card targets are unfocused from the pointer's trigger type.
        if (pointer.type == SpellPointer.TriggerType.Player)
        {
            SpellCaster.GetInstance().BlurPlayerTargets();
        }
        else
        {
            SpellCaster.GetInstance().BlurCardTargets();
        }
    }

    public void ResetSpell()
    {
        // Leaves isEnabled and the colour alone; those follow EnableSpell and DisableSpell.
        isConsumed = false;
        img.texture = iconNormal;
    }

	public void EnableSpell()
	{
		// Ignored for a consumed spell, which stays as it is until ResetSpell.
		if (!isConsumed) {
			isEnabled = true;
			if (colorTween != null) colorTween.destroy ();
			colorTween = Go.to (img, 0.5f, new GoTweenConfig ().colorProp ("color", colorNormal));
		}
	}

	public void DisableSpell()
	{
		isEnabled = false;
		if (colorTween != null) colorTween.destroy();
		colorTween = Go.to(img, 0.5f, new GoTweenConfig().colorProp("color", colorFaded));
	}
}
