using UnityEngine;

public class Respawnpoint : MonoBehaviour
{
    public Transform checkpoint;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// Players and Movable objects entering this trigger are moved to the checkpoint; their
    /// velocity is left unchanged.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            collision.gameObject.transform.position = checkpoint.position;
        }
        if (collision.gameObject.tag == "Movable")
        {
            collision.gameObject.transform.position = checkpoint.position;
        }
    }
}
