using UnityEngine;

public class Tutorialpopup : MonoBehaviour
{
    public GameObject Tutorial;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            Tutorial.SetActive(true);
            // Destroying the trigger makes the popup show only once per scene load.
            Destroy(this.gameObject);
        }
    }
}
