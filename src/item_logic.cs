/*
 * A collectible that drifts up, slows, then falls. On first player contact it spawns a minibomb at
 * the player, plays its sound, hides its sprite and opens a popup. It stays alive after pickup
 * until it falls below y = -10, and the collected flag keeps a second contact from repeating the
 * reward.
 */
using UnityEngine;


public class item_logic : MonoBehaviour
{
    public GameObject itemPopup;
    [SerializeField]
    private float _speed = 3.0f;
    [SerializeField]
    private float upTimer = 3.0f;
    [SerializeField]
    private float upSpeed = 5.0f;
    private bool collected = false;


    public GameObject minibomb;

    private GameObject player;
    public AudioSource collect;
    
    


    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.Find("player");
    }

    // Update is called once per frame
    void Update()
    {
        powerUpMovement();
    }

    private void obtained()
    {
        Instantiate(minibomb, player.transform.position, Quaternion.identity);
        collected = true;
        collect.Play();
        gameObject.GetComponent<SpriteRenderer>().enabled = false;
        
        itemPopup = Instantiate(itemPopup, Vector3.zero, Quaternion.identity);
    }

    void powerUpMovement()
    {
        if (upTimer > 0.0f)
        {
            transform.Translate(Vector3.up * upSpeed * Time.deltaTime, 0);
            upTimer -= Time.deltaTime;
            // upSpeed loses 3 per second: starting at 5, it turns negative after about 1.7 s. The
            // item therefore sinks for the rest of the 3 s timer before its steady fall begins.
            upSpeed = upSpeed - (Time.deltaTime * 3.0f);
            
        }
        else if (upTimer <= 0.0f)
        {
            transform.Translate(Vector3.down * _speed * Time.deltaTime);
            upTimer = 0.0f;
        }

            if(transform.position.y <= -10.0f)
        {
            Destroy(this.gameObject);
        }
    }



    void OnTriggerEnter2D(Collider2D other)
    {
        
        if(other.tag == "player" && collected == false)
        {
            obtained();
        }

        
       
        
        

    }
}
