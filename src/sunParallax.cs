using UnityEngine;

public class sunParallax : MonoBehaviour
{
    [SerializeField]
    private float _speed = 0.5f;
    // Start is called before the first frame update
    void Start()
    {
        
    }


    // Update is called once per frame
    void Update()
    {
        transform.Translate(Vector3.down * _speed * Time.deltaTime);
        // The sun is removed below y -30, well past the point where the moon triggers it.
        if (transform.position.y < -30f)
        {
            Destroy(gameObject);
        }
    }
}
