/*
 * Grows a bomb by one unit on each axis every 0.05 seconds and destroys it after three seconds.
 * Meanwhile totalDamage is kept equal to the serialized base damage plus the bomb bonus read from
 * the player's inventory component.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class bomb_logic : MonoBehaviour
{
    player_script player;

    [SerializeField]
    private float baseDamage;

    public float totalDamage;

    inventory inventoryManager;

    void Start()
    {
        inventoryManager = GameObject.Find("player").GetComponent<inventory>();
        StartCoroutine(scaler());
        StartCoroutine(bombTimer());
        player = GameObject.Find("player").GetComponent<player_script>();
    }

    void Update()
    {
        // Recomputed every frame, so a bomb bonus that changes mid-blast applies at once.
        totalDamage = baseDamage + inventoryManager.bombdamage;
    }

    IEnumerator scaler()
    {
            while (true)
            {
                // About 60 steps fit into the three-second life, so a bomb starting at scale 1
                // ends near 61.
                transform.localScale += new Vector3(1f, 1f, 1f);
                yield return new WaitForSeconds(0.05f);
            }
      }

    IEnumerator bombTimer()
    {
        yield return new WaitForSeconds(3f);
        Destroy(gameObject);
    }
}
