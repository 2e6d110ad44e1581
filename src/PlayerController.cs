/*
 * Moves the player by writing its own vel vector into the rigidbody: Update reads horizontal input
 * and starts jumps, and FixedUpdate probes for ground below the body, applies vel, then subtracts
 * gravity. While eyeopen is set, which Eyeanimator does, the player is frozen in place and the
 * left mouse button drags Movable or Duck objects toward the cursor. time accumulates frame time
 * and is zeroed by Eyeanimator when vel is nonzero.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
[RequireComponent(typeof(CircleCollider2D))]
[RequireComponent(typeof(Animator))]
[RequireComponent(typeof(SpriteRenderer))]
public class PlayerController : MonoBehaviour
{
    public static bool GamePaused;

    public float speed = 10,jumpspeed=10;
    public float gravconst = 0.8f;
    public Rigidbody2D rb2d;
    public SpriteRenderer sr;
    public bool isgrounded, isjumping, facingright, eyeopen;
    public Animator animator;
    public Vector2 vel;
    public float time;
    public CircleCollider2D body;

    public GameObject selectedObject;
    public ParticleSystem puffs;
    public ParticleSystem landing;
    public AudioSource Audio, Duck;
    public AudioClip jump;
    void Start()
    {
        rb2d = gameObject.GetComponent<Rigidbody2D>();
        body = gameObject.GetComponent<CircleCollider2D>();
        animator = gameObject.GetComponent<Animator>();
        sr = gameObject.GetComponent<SpriteRenderer>();
        Cursor.visible = false;
    }

    void Update()
    {
        if (vel == Vector2.zero)
        {
            time += Time.deltaTime;
        }

        if (eyeopen)
        {
            // The else branch restores rotation-only freezing once eyeopen clears.
            rb2d.constraints = RigidbodyConstraints2D.FreezeRotation | RigidbodyConstraints2D.FreezePositionX | RigidbodyConstraints2D.FreezePositionY;
            Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            if (time >= 1)
            {
                Cursor.visible = true;
            }
            if (Input.GetMouseButtonDown(0))
            {
                // Only Movable or Duck colliders under the click become the dragged object, and a
                // Duck also plays its own AudioSource.
                Collider2D cd = Physics2D.OverlapPoint(mousePos);
                if (cd)
                {
                    if (cd.gameObject.tag == "Movable")
                    {
                        selectedObject = cd.gameObject;
                    }
                    else if (cd.gameObject.tag == "Duck")
                    {
                        cd.GetComponent<AudioSource>().Play();

                        selectedObject = cd.gameObject;
                    }
                }
            }
            if (selectedObject != null)
            {
                // Velocity is ten times the offset to the cursor, so an object 0.5 units away
                // moves at 5 units per second and slows as it closes in.
                selectedObject.GetComponent<Rigidbody2D>().velocity = new Vector3((mousePos.x - selectedObject.transform.position.x), (mousePos.y - selectedObject.transform.position.y)) * 10;
                if (Input.GetMouseButtonUp(0) && selectedObject)
                {
                    selectedObject = null;
                }
            }
        }
        else
        {
            time += Time.deltaTime;
            Cursor.visible = false;
            selectedObject = null;
            rb2d.constraints = RigidbodyConstraints2D.FreezeRotation;
        }

        // While an object is being dragged, horizontal speed is zeroed.
        vel.x = speed * Input.GetAxisRaw("Horizontal") * (selectedObject != null ? 0 : 1);
        // Jump sets vel.y directly and FixedUpdate lowers it by gravconst each step, so with the
        // defaults 10 and 0.8 it turns negative after 13 steps.
        if (Input.GetButtonDown("Jump") && isgrounded)
        {
            PlayJump();
            vel.y = jumpspeed;

            animator.SetBool("IsJumping", true);
            isgrounded = false;
            isjumping = true;
        }

    }
    private void FixedUpdate()
    {
        void CreatePuffs()
        {
            puffs.Play();
        }
        void CreateLanding()
        {
            landing.Play();
        }

        Vector3 originBelowPlayer = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y - body.radius, gameObject.transform.position.z);

        bool move = Input.GetAxisRaw("Horizontal") != 0f;
        animator.SetBool("IsMoving", move);
        if (move && isgrounded)
        {
            CreatePuffs();
        }

        float h = Input.GetAxisRaw("Horizontal");
        if (h == 1.0f)
        {
            sr.flipX = false;
        }
        else if (h == -1.0f)
        {
            sr.flipX = true;
        }


        // The ground probe box is slightly narrower than the radius and 0.2 tall. The player's own
        // collider and triggers don't count, and nothing lands while isjumping is set.
        Collider2D[] cd2d = Physics2D.OverlapBoxAll(originBelowPlayer, new Vector2(body.radius - 0.1f, 0.2f), 0.0f);
        if (System.Array.Exists(cd2d, cd => cd != body && !cd.isTrigger) && !isjumping)
        {
            // Landing fires once per touch, since isgrounded turns true on the first match.
            foreach (var cd in cd2d)
            {
                if (cd != body && !isgrounded && !cd.isTrigger)
                {
                    animator.SetBool("IsFalling", false);
                    isgrounded = true;
                    vel.y = 0;
                    CreateLanding();
                }
            }
        }
        else
        {
            isgrounded = false;
        }
        // Gravity is subtracted after vel is applied, so it takes effect on the next step.
        rb2d.velocity = vel;

        if (!isgrounded)
        {
            vel.y -= gravconst;
        }
        // Clearing isjumping here lets the ground probe land the player again.
        if (vel.y < 0.0f)
        {
            isjumping = false;

            animator.SetBool("IsJumping", false);
            animator.SetBool("IsFalling", true);
        }

    }

    public void PlayJump()
    {
        if (Audio == null)
        {
            Audio = GetComponent<AudioSource>();
        }
        Audio.Play();
    }
}
