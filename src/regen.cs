/*
 * Heals avatars standing in the zone and lets character 1 restock ammunition. Entering starts a
 * healing coroutine per collider, kept in a dictionary so that exiting can stop that same
 * coroutine. Staying sets the regen flag on the avatar and checks the O key, and exiting clears
 * the flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class regen : MonoBehaviour
{
    /// <summary>
    /// One flag serves the whole zone, not each avatar: an O-press restock sets it and any avatar
    /// entering clears it.
    /// </summary>
    bool filled;
    Dictionary<Collider, Coroutine> healing = new Dictionary<Collider, Coroutine>();
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Avatar")
        {
            Debug.Log(other.tag);
            // The indexer replaces any earlier coroutine stored for this collider.
            healing[other] = StartCoroutine(Healwait(other));
            filled = false;
        }
    }
    void OnTriggerExit(Collider other)
    {
        Coroutine heal;
        if (healing.TryGetValue(other, out heal))
        {
            if (heal != null)
                StopCoroutine(heal);
            healing.Remove(other);
        }
        if (other.GetComponent<AvatarCom>() != null)
            other.GetComponent<AvatarCom>().closetoregen(false);
    }

    void OnTriggerStay(Collider other)
    {
        if (other.GetComponent<AvatarSetup>() == null)
        {
            return;
        }
        other.GetComponent<AvatarCom>().closetoregen(true);
        if (other.GetComponent<AvatarSetup>().getrole() == 1)
        {
            if (Input.GetKeyDown(KeyCode.O) == true && !filled)
            {
                StartCoroutine(StockWait(other));
                filled = true;
            }
          
        }
    }
    /// <summary>
    /// Adds 5% of maxHP every half second until health reaches maxHP. For example, with maxHP 200
    /// and health 150 it adds 10 per tick and stops after 5 ticks; the last tick can push health
    /// past maxHP.
    /// </summary>
    IEnumerator Healwait(Collider other)
    {
        while (other.GetComponent<AvatarCom>().currentHealth < other.GetComponent<AvatarSetup>().maxHP)
        {
            double healamount = other.GetComponent<AvatarSetup>().maxHP * 0.05f;
            other.GetComponent<AvatarCom>().currentHealth += healamount;
            yield return new WaitForSeconds(.5f);
        }
    }
    IEnumerator StockWait(Collider other)
    {        
        // The ammo arrives one second after the key press.
        yield return new WaitForSeconds(1);
        other.GetComponent<AvatarCom>().stockAmmo(150);
        Debug.Log("Done");
    }
}
