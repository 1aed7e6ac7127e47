/*
 * A power-up pickup that rises while slowing, then falls at a steady speed until it is destroyed
 * below y = -8. On contact, player_script reads _powerUpID and destroys the pickup. RandomSpawn
 * places it at a random x in [-13, 13] at y = 8.
 */
using UnityEngine;

public class powerUpScript : MonoBehaviour
{
    [SerializeField]
    private float _speed = 3.0f;
    [SerializeField]
    private float upTimer = 3.0f;
    [SerializeField]
    private float upSpeed = 5.0f;

    private float xPosition;
    private Vector3 spawnPosition;

    [SerializeField]
    public int _powerUpID;


    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        powerUpMovement();
    }

    void RandomSpawn()
    {
        xPosition = Random.Range(-13.0f, 13.0f);
        spawnPosition = new Vector3(xPosition, 8.0f, 0);
        transform.position = spawnPosition;
    }

    void powerUpMovement()
    {
        if (upTimer > 0.0f)
        {
            // The 0 argument is Space.World, so the motion ignores the object's rotation.
            transform.Translate(Vector3.up * upSpeed * Time.deltaTime, 0);
            upTimer -= Time.deltaTime;
            upSpeed = upSpeed - (Time.deltaTime * 3.0f);
        }
        else if (upTimer <= 0.0f)
        {
            transform.Translate(Vector3.down * _speed * Time.deltaTime);
            upTimer = 0.0f;
        }
        

            
        
        

        if(transform.position.y < -8.0f)
        {
            Destroy(this.gameObject);
        }
    }

}
