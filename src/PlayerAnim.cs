/*
 * Reads raw movement axes each frame, sets one of three Animator walk flags, flips the sprite
 * toward horizontal movement and sets the Rigidbody2D velocity.
 */
using UnityEngine;

public class PlayerAnim : MonoBehaviour
{
    private Animator animator;
    private Vector3 dir;
    public float speed;
    private Rigidbody2D rb2;

    void Start()
    {
        rb2 = GetComponent<Rigidbody2D>();
        animator = GetComponent<Animator>();
    }

    void Update()
    {
        dir.x = Input.GetAxisRaw("Horizontal");
        dir.y = Input.GetAxisRaw("Vertical");
        dir.Normalize();

        animator.SetBool("isMovingFront", false);
        animator.SetBool("isMovingBack", false);
        animator.SetBool("isMovingSide", false);

        if (dir.magnitude > 0) {
        // Vertical input wins: a diagonal picks back or front, never side.
        if (dir.y > 0) {
            animator.SetBool("isMovingBack", true);
        } else if (dir.y < 0) {
            animator.SetBool("isMovingFront", true);
        } else if (dir.x != 0) {
            animator.SetBool("isMovingSide", true);
        }
        }

        // Left faces with positive scale and right with negative; no horizontal input keeps the
        // last facing.
        if (dir.x < 0) transform.localScale = new Vector3(1f, 1f, 1f);
        else if (dir.x > 0) transform.localScale = new Vector3(-1f, 1f, 1f);

        rb2.linearVelocity = dir * speed;
	}
}
