/*
 * A fedora companion that circles the player, absorbs projectiles and respawns after a delay. Each
 * projectile costs one health point. At zero health the sprite hides, and if the inventory holds
 * item 3, fedoraTimer counts down from 20 and then restores full health. The maximum is taken from
 * the inventory's fedorahealth each frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class fedoraMovement : MonoBehaviour
{
    [SerializeField]
    private float orbitSpeed = 20.0f;
    public Transform player;
    private inventory inventoryManager;
    [SerializeField]
    private float fedoraMaxHealth;
    [SerializeField]
    private float fedoraCurrentHealth;
    private bool fedoraHit;
    /// <summary>
    /// Seconds left until respawn; fedoraCooldown reads this value for display.
    /// </summary>
    public float fedoraTimer = 20;
    private float inventoryFedoraHealth;
    
    // Start is called before the first frame update
    void Start()
    {
        inventoryManager = GameObject.Find("player").GetComponent<inventory>();
 
    }

    // Update is called once per frame
    void Update()
    {
        OrbitAround();
        fedoraDeath();
        fedoraRespawn();
        inventoryFedoraHealth = inventoryManager.fedorahealth;
        // Any change in the inventory value, up or down, adds exactly one current health point,
        // because the cached maximum is updated right after. For example, a change from 2 to 3
        // gives one frame of +1.
        if(fedoraMaxHealth != inventoryFedoraHealth)
        {
            fedoraCurrentHealth = fedoraCurrentHealth + 1;
        }
        fedoraMaxHealth = inventoryManager.fedorahealth;
        if(fedoraCurrentHealth > 0)
        {
            gameObject.GetComponent<SpriteRenderer>().enabled = true;
        }else
        {
            gameObject.GetComponent<SpriteRenderer>().enabled = false;
        }
       
    }

    void OrbitAround()
    {
        if(player != null)
        {
            transform.RotateAround(player.transform.position, Vector3.forward, orbitSpeed * Time.deltaTime);
        }else
        {
            Debug.LogWarning("No center object");
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if(other.tag == "projectile" && fedoraCurrentHealth > 0 && !fedoraHit)
        {
            fedoraHit = true;
            Destroy(other.gameObject);
            fedoraCurrentHealth--;
            StartCoroutine(fedoraInvulnerability());
            
        }
    }

    IEnumerator fedoraInvulnerability()
    {
        // A short lockout, so several trigger calls in the same moment cost only one point.
        yield return new WaitForSeconds(0.01f);
        fedoraHit = false;
    }

    void fedoraDeath()
    {
        if(fedoraCurrentHealth <= 0 && inventoryManager.itemListCount[3] > 0)
        {
            fedoraTimer = fedoraTimer - Time.deltaTime;
        }
        
    }

    void fedoraRespawn()
    {
        if(fedoraTimer <= 0)
        {
            fedoraCurrentHealth = fedoraMaxHealth;
            fedoraTimer = 20;
        }
    }
}
