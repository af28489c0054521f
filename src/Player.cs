/*
 * Holds one participant's table state: item slots whose card powers add up to the player's power,
 * monsters that die once that power reaches theirs, spells, and poison and freeze counters with
 * their effects. AddItem places a card, recomputes power and checks monsters. The turn then passes
 * through TableController.NextTurn, either after a one-second delay when nothing was killed or
 * teased, or once AddKilled or AddTeased has counted every pending kill or tease. Clearing all
 * monsters ends the game for the human player (no AI) but only passes the turn for an AI. The kill
 * and tease counters are shared by these methods and are reset when their totals are reached.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class Player : MonoBehaviour
{
    public Text title;
    public int power;
    public PowerGage gage;
    public List<Spell> spells;
    public List<PlayerSlot> items;
    public bool isGameOver;
    public bool isTurnOn;
    public Transform glow;

    public PlayerAI ai;
    public List<Monster> monsters;
    public int poison;
    public int freeze;
    public ParticleSystem poisonParticle;
    public ParticleSystem freezeParticle;
    public AudioClip audioPoison;
    public AudioClip audioFrost;
    public AudioClip audioFire;
    public Special special;

    /// <summary>
    /// Chance between 0 and 1 that a living monster is teased when a play kills nothing; it is
    /// checked again after a round of kills finishes.
    /// </summary>
    public float teaseTreshold = 0.2f;

    private AudioSource audioSrc;
    /// <summary>
    /// killed and teased count finished animations against toKill and toTease, the number started;
    /// AddKilled and AddTeased compare them to decide when the turn may end.
    /// </summary>
    private int killed;
    private int toKill;
    private int teased;
    private int toTease;
    private bool picking;

    void Start()
    {
        audioSrc = GetComponent<AudioSource>();
    }

    public void UpdateName()
    {
        // A player without an AI component is the local human and shows the PlayFab display name.
        if (ai == null)
        {
            title.text = PlayFabManager.GetInstance().displayName.ToUpper();
        }
        else
        {
            title.text = ai.PickRandomName().ToUpper();
        }
    }

    public void SetPower(int p)
    {
        power = p;
        if (gage != null) gage.SetValue(power);
    }

    public void Reset()
    {
        isGameOver = false;
        foreach (PlayerSlot slot in items)
        {
            slot.card.Reset();
        }
        foreach (Monster m in monsters)
        {
            m.Reset();
        }
        foreach (Spell spell in spells)
        {
            spell.ResetSpell();
        }
        poison = 0;
        if (poisonParticle != null) poisonParticle.Stop();
        freeze = 0;
        if (freezeParticle != null) freezeParticle.Stop();
        SetPower(0);
    }

    public void AddItem(TableCard c)
    {
        // Prefers a slot whose card has power 0; when all are filled, the slot with the lowest
        // power is overwritten.
        PlayerSlot slot = GetEmptySlot();
        if (slot == null) slot = GetLowestSlot();
        slot.SetCard(c, ai != null);

        SetPower(GetUpdatedPower());
        CheckMonsters();

        // When no kill or tease was started, the turn ends here after a delay; otherwise AddKilled
        // or AddTeased ends it.
        if (toKill == 0 && toTease == 0)
        {
            StartCoroutine("DelayedNextTurn");
        }
    }

    public IEnumerator DelayedNextTurn()
    {
        yield return new WaitForSeconds(1f);
        TableController.GetInstance().NextTurn();
    }

    public void SetMonsters(List<Monster> mList)
    {
        // Copies name and power onto existing monsters by index; extra monsters keep their values
        // and extra list entries are ignored.
        int i = 0;

        foreach (Monster m in monsters)
        {
            if (i < mList.Count)
            {
                m.name = mList[i].name;
                m.power = mList[i].power;
            }
            i++;
        }
    }

    public void CheckMonsters()
    {
        // Kills are staggered: for an AI at 1, 2, 3 s, and for the human at 1, 2.8, 4.6 s. A tease
        // happens only when nothing was killed, so it always uses the 1 s start.
        float timer = 1f;
        foreach (Monster m in monsters)
        {
            if (!m.isDead && power >= m.power)
            {
                toKill++;
                m.Kill(timer);
                if (ai != null)
                {
                    timer += 1f;
                }
                else
                {
                    timer += 1.8f;
                }
            }
        }
        float random = Random.Range(0f, 1f);
        if (toKill == 0 && random < teaseTreshold)
        {
            toTease++;
            GetNextMonster().Tease(timer);          
        }
    }

    public bool IsAllMonstersDead()
    {
        // An empty monster list does not count as all dead.
        if (monsters.Count == 0) return false;
        foreach (Monster m in monsters)
        {
            if (!m.isDead) return false;
        }
        return true;
    }

    public int GetUpdatedPower()
    {
        // Sum of all slot card powers; for example, slots holding 3, 0 and 5 give 8.
        int result = 0;
        foreach (PlayerSlot slot in items)
        {
            result += slot.card.power;
        }
        return result;
    }

    public bool IsEmptyItemSlot()
    {
        foreach(PlayerSlot slot in items)
        {
            if (slot.card.power == 0) return true;
        }
        return false;
    }

    public PlayerSlot GetEmptySlot()
    {
        foreach (PlayerSlot slot in items)
        {
            if (slot.card.power == 0) return slot;
        }
        return null;
    }

    public PlayerSlot GetLowestSlot()
    {
        PlayerSlot result = null;
        foreach (PlayerSlot slot in items)
        {
            if (result == null || slot.card.power < result.card.power)
            {
                result = slot;
            }
        }
        return result;
    }

    public int GetLowestItemPower()
    {
        // Zero acts as unset, so a later slot replaces it: powers 0, 4, 2 step result through 0,
        // 4, 2.
        int result = 0;
        foreach (PlayerSlot slot in items)
        {
            if (slot.card.power < result || result == 0)
            {
                result = slot.card.power;
            }
        }
        return result;
    }

    public void PoisonPlayer(int p)
    {
        // Effects start only on a change from 0 to a positive value and stop when set to 0; a
        // change between positive values only updates the count, and the sound plays only when a
        // particle system is assigned.
        if (poison == 0 && p > 0)
        {
            special.Poison(0f);
            if (poisonParticle != null)
            {
                poisonParticle.Play();
                audioSrc.clip = audioPoison;
                audioSrc.Play();
            }
        }
        else if (p == 0)
        {          
            special.FadeOut();
            if (poisonParticle != null) poisonParticle.Stop();
        }
        poison = p;
    }

    public void FreezePlayer(int f)
    {
        // Same transition rule as poison, with no sound.
        if (freeze == 0 && f > 0)
        {           
            special.Freeze(0.5f);
            if (freezeParticle != null) freezeParticle.Play();
        }
        else if (f == 0)
        {
            special.FadeOut();
            if (freezeParticle != null) freezeParticle.Stop();
        }
        freeze = f;
    }

    public void AddKilled()
    {
        killed++;
        
        // Once every started kill has reported, the counters reset and the turn ends the game,
        // passes, or starts a tease whose AddTeased will pass it.
        if (killed >= toKill)
        {
            killed = 0;
            toKill = 0;

            if (IsAllMonstersDead())
            {
                isGameOver = true;
                // For the human, game over is called with 1.5; for an AI, the turn simply passes.
                if (ai == null)
                {
                    TableController.GetInstance().GameOver(1.5f);
                }
                else
                {
                    TableController.GetInstance().NextTurn();
                }
            }
            else
            {
                float random = Random.Range(0f, 1f);
                if (random < teaseTreshold)
                {
                    toTease++;
                    GetNextMonster().Tease(0f);
                }
                else
                {
                    TableController.GetInstance().NextTurn();
                }
            }
        }
    }

    /// <summary>
    /// First living monster in list order, or null when all are dead.
    /// </summary>
    public Monster GetNextMonster()
    {
        foreach(Monster m in monsters)
        {
            if (!m.isDead) return m;
        }
        return null;
    }

    public void AddTeased()
    {
        teased++;

        if (teased >= toTease)
        {
            teased = 0;
            toTease = 0;
            TableController.GetInstance().NextTurn();
        }
    }

    public void EnableSpells()
    {
        foreach (Spell spell in spells)
        {
            spell.EnableSpell();
        }
    }

    public void DisableSpells()
    {
        foreach (Spell spell in spells)
        {
            spell.DisableSpell();
        }
    }
}
