/*
 * Marks an interior area with its trigger. While the player is inside, the main camera renders
 * only the Inside and Player layers. Movable objects that enter are put on layer 9 and go back to
 * layer 7 when they leave.
 */
using UnityEngine;
[RequireComponent(typeof(BoxCollider2D))]
public class Inside : MonoBehaviour
{
    public BoxCollider2D area;
    public GameObject[] asjad;
    public GameObject[] revasjad;
    public GameObject[] activ;
    int curmask;
    void Start()
    {
        // The camera's starting mask is saved here so that OnTriggerExit2D can restore it.
        curmask = Camera.main.cullingMask;
    }

    void FixedUpdate()
    {
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            Camera.main.cullingMask = 1 << LayerMask.NameToLayer("Inside") | 1 << LayerMask.NameToLayer("Player");
        }
        if (collision.gameObject.tag == "Movable")
        {
            collision.gameObject.layer = 9;
        }
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            Camera.main.cullingMask = curmask;

        }
        if (collision.gameObject.tag == "Movable")
        {
            collision.gameObject.layer = 7;
        }
    }
}
