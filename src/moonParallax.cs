using UnityEngine;

public class moonParallax : MonoBehaviour
{
    [SerializeField]
    private GameObject sun;
    [SerializeField]
    private float _speed = 1f;
    [SerializeField]
    private float _sunSpawnTime = 10f;
    // Start is called before the first frame update
    void Start()
    {
        
    }


    // Update is called once per frame
    void Update()
    {
        // Moves down at _speed units per second, so the drift rate does not depend on frame rate.
        transform.Translate(Vector3.down * _speed * Time.deltaTime);
        if (transform.position.y < -16f)
        {
            // The countdown only runs once the moon is below y -16, so the sun appears
            // _sunSpawnTime seconds after that point (10 by default).
            _sunSpawnTime -= Time.deltaTime;
            if (_sunSpawnTime <= 0f)
            {
                Instantiate(sun, new Vector3(-9f, 11f, 0), Quaternion.identity);
                // The moon destroys itself in the same frame it spawns the sun, so each moon
                // spawns exactly one sun.
                Destroy(gameObject);
            }
        }
    }
}
