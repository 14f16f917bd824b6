/*
 * Moves the player body from held keys during physics steps: right wins over left, horizontal
 * speed is set directly, and up sets an upward speed only while the GroundCheck object reports
 * ground. The Animator flags follow, and jumping overrides walking whenever the body is not
 * grounded.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Movements : MonoBehaviour
{
    private Rigidbody2D rb;

    public GameObject groundCheck;

    private Animator animator;
    private SpriteRenderer spriteRenderer;

    void Start()
    {
        animator = GetComponent<Animator>();
        rb = GetComponent<Rigidbody2D>();
        spriteRenderer = GetComponent<SpriteRenderer>();
    }

    void FixedUpdate()
    {
        Move();
    }

    /// <summary>
    /// Speeds in units per second, 2 sideways and 5 for a jump; only vertical velocity is kept from
    /// physics, so horizontal motion stops as soon as no key is held.
    /// </summary>
    private float xSpeed = 2;
    private float ySpeed = 5;

    public void Move()
    {
        if (Input.GetKey(Controls.right))
        {
            rb.velocity = new Vector3(xSpeed, rb.velocity.y, 0);
            animator.SetBool("isWalking", true);
            spriteRenderer.flipX = false;
        }
        else if (Input.GetKey(Controls.left))
        {
            rb.velocity = new Vector3(-xSpeed, rb.velocity.y, 0);
            animator.SetBool("isWalking", true);
            spriteRenderer.flipX = true;
        }
        else
        {
            rb.velocity = new Vector3(0, rb.velocity.y, 0);
            animator.SetBool("isWalking", false);
        }
        if (Input.GetKey(Controls.up) && groundCheck.GetComponent<GroundCheck>().isGrounded)
        {
            rb.velocity = new Vector3(rb.velocity.x, ySpeed, 0);   
        }
        if (!groundCheck.GetComponent<GroundCheck>().isGrounded) 
        {
            animator.SetBool("isWalking", false);
            animator.SetBool("isJumping", true);
        }
        else 
        {
            animator.SetBool("isJumping", false);
        }
    }
}
