/*
 * Steers a bullet toward the first object found under its ordered tag list, setting rotation and
 * velocity on its required Rigidbody2D. Each physics step it also recomputes its damage from the
 * inventory homing bonus and the player's rage mode. Health and freeze duration are copied from
 * the inventory once at Start. The bullet removes itself when its health reaches zero or when it
 * leaves x -14 to 14 or y -7.5 to 7.5.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
public class homing_bullet_logic : MonoBehaviour
{
    [SerializeField]
    private float _speed =8.0f;
    [SerializeField]
    private float _rotateSpeed = 200f;
    /// <summary>
    /// Order sets priority: with these defaults an enemy is chased before a mine, and a chest only
    /// when no enemy or mine exists.
    /// </summary>
    public string[] tagList =  {"enemy", "mine", "chest", "mademoji", "devilemoji"};

    public float baseDamage;
    public float totalDamage;

    inventory inventoryManager;

    player_script player;

    public float bulletHealth;

    private Transform target;
    private Rigidbody2D rb;

    public float freezeDuration;

    private void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        player = GameObject.Find("player").GetComponent<player_script>();
        inventoryManager = GameObject.Find("player").GetComponent<inventory>();
        bulletHealth = inventoryManager.bullethealth;
        freezeDuration = inventoryManager.freezeduration;
    }

    private void FixedUpdate()
    {
        FindTarget();
        if (player.rageMode == true)
        {
            // Same 20 percent rage bonus as ordinary bullets, applied to the homing bonus, which
            // the inventory derives from the bullet bonus.
            totalDamage = (baseDamage + inventoryManager.homingbulletdamage) + ((baseDamage + inventoryManager.homingbulletdamage) * 0.20f);
        }
        else
            totalDamage = (baseDamage + inventoryManager.homingbulletdamage);

        if (Input.GetKey("x"))
        {
            Debug.Log("homing bullet damage" + totalDamage);
        }
        if (bulletHealth <= 0)
        {
            Destroy(gameObject);
        }

        if (transform.position.y <= -7.5 | transform.position.y >= 7.5)
        {
            Destroy(gameObject);
            // Destroy takes effect only at the end of the frame, so the return keeps the x bounds
            // check from running in the same step.
            return;
        }
        if (transform.position.x <= -14 | transform.position.x >= 14)
        {
            Destroy(gameObject);
        }
    }

    void FindTarget()
    {
        Transform target = null;
        
        // Tags are checked in order and the first one that has an object wins the steering. When
        // no tag has an object, the bullet moves forward by Translate, in addition to any velocity
        // it was given.
        foreach (string checkedTag in tagList )
        { 
            target = GameObject.FindGameObjectWithTag(checkedTag)?.transform;
            if (target != null)
            {
                Vector2 direction = (Vector2)target.position - rb.position;
                direction.Normalize();

                // The z of this cross product sets the turn direction: facing up with a target
                // straight to the right, direction (1,0) and up (0,1) give 1. Angular velocity
                // then becomes -200, a clockwise turn toward the target.
                float rotateAmount = Vector3.Cross(direction, transform.up).z;
                rb.angularVelocity = -rotateAmount * _rotateSpeed;

                // Speed is applied along the current facing, so the path curves as the rotation
                // catches up rather than jumping to the target.
                rb.velocity = transform.up * _speed;
                break;
            }
        }
        if (target == null)
        {
            transform.Translate(Vector3.up * _speed * Time.deltaTime);
        }
                
        
    }
}
