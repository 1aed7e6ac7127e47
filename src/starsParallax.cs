using UnityEngine;

public class starsParallax : MonoBehaviour
{
    [SerializeField]
    private float _speed = 2f;

    // Update is called once per frame
    void Update()
    {
        transform.Translate(Vector3.down * _speed * Time.deltaTime);
        // A tile is 15 high, so at y -15 the tile after it stands at 0 and the spawn manager brings
        // the next one in at y 15. It is told once, as the tile goes.
        if (transform.position.y <= -15f)
        {
            GameObject.Find("SpawnManager").GetComponent<respawn_script>().BottomScrollReached();
            Destroy(gameObject);
        }
    }
}
