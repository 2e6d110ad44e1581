/*
 * Sets the eye animation from PlayerController state each physics step. Once pc.time reaches 1
 * with zero velocity and the eye closed, it sets Standing. Any movement clears Standing, closes
 * the eye and zeroes time. Eyeopened sets pc.eyeopen, which PlayerController uses to switch to
 * mouse dragging.
 */
using UnityEngine;
public class Eyeanimator : MonoBehaviour
{
    public Animator animator;
    public GameObject player; 

    public PlayerController pc;
    // Start is called before the first frame update
    void Start()
    {
        animator = gameObject.GetComponent<Animator>();
        pc = player.GetComponent<PlayerController>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    private void FixedUpdate()
    {
        print(pc.time);
        print(pc.eyeopen);
        print(pc.vel);
        if (pc.time >= 1 && !pc.eyeopen && pc.vel == Vector2.zero)
        {
            animator.SetBool("Standing", true);
        }
        if (pc.vel != Vector2.zero)
        {
            animator.SetBool("Standing", false);
            pc.eyeopen = false;
            pc.time = 0;
        }
    }
    public void Eyeopened()
    {
        pc.eyeopen = true;
    }
}
