/*
 * Calls the player's Damage method when a trigger collider with one of six hostile tags enters.
 * Projectiles are also destroyed on contact, while objects with the other tags stay.
 */
using UnityEngine;

public class hitboxScript : MonoBehaviour
{
    player_script player;

    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.Find("player").GetComponent<player_script>();
    }

    void Update()
    {
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "enemy" | other.tag == "mine" | other.tag == "projectile" | other.tag == "mademoji" | other.tag == "devilemoji" | other.tag == "moaiemoji")
        {
            player.Damage();
            if (other.tag == "projectile")
            {
                Destroy(other.gameObject);
            }
        }
    }

}
