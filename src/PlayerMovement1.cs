/*
 * Moves the player from raw axis input and gathers nearby objects with Space. Update reads input
 * and remembers the last nonzero direction, FixedUpdate turns it into Rigidbody2D velocity, and
 * UpdateAnimations sets one of six walk or idle Animator flags. Space destroys every collider
 * within one unit on the flower layer, and on the tree and stone layers once unlockedItems slots 1
 * and 2 are set, adding one to the matching count in PlayerItemManager per collider.
 */
using UnityEngine;

public class PlayerMovement1 : MonoBehaviour
{
    private Rigidbody2D rb;
    private Vector2 movementInput;
    private ShopSystem shop;
    public LayerMask _flowerLayerMask;
    public LayerMask _treeLayerMask;
    public LayerMask _stoneLayerMask;
    public PlayerItemManager itemManager;

    [Header("Movement")]
    public float moveSpeed = 8f;

    [Header("Animation")]
    public Animator animator;

    private Vector2 lastMoveDirection = Vector2.down;

    void Awake()
    {
        // Overrides whatever value the inspector set.
        moveSpeed = 8f;
        rb = GetComponent<Rigidbody2D>();
        shop = FindFirstObjectByType<ShopSystem>();
        itemManager = FindFirstObjectByType<PlayerItemManager>();

        if (animator == null)
        {
            animator = GetComponent<Animator>() ?? GetComponentInChildren<Animator>();
        }
    }

    private void Update()
    {
        movementInput.x = Input.GetAxisRaw("Horizontal");
        movementInput.y = Input.GetAxisRaw("Vertical");
        movementInput.Normalize();

        // The threshold stops zero input from overwriting lastMoveDirection, so idle animations
        // face the way the player last walked.
        if (movementInput.sqrMagnitude > 0.0001f)
        {
            lastMoveDirection = movementInput;
        }

        if (Input.GetKeyDown(KeyCode.Space))
        {
            Collider2D[] hits = Physics2D.OverlapCircleAll(
            transform.position,
            1f,
            _flowerLayerMask
            );

            // Counts per collider, so an object with two colliders on the layer adds two.
            for (int i = 0; i < hits.Length; i++)
            {
                print("flower picked up");
                Destroy(hits[i].gameObject);
                itemManager.flowers += 1;
            }
        }
        // Reading slots 1 and 2 on every Space press needs unlockedItems to hold at least three
        // entries.
        if (Input.GetKeyDown(KeyCode.Space) && itemManager.unlockedItems[1])
        {
            Collider2D[] hits = Physics2D.OverlapCircleAll(
            transform.position,
            1f,
            _treeLayerMask
            );

            for (int i = 0; i < hits.Length; i++)
            {
                print("tree picked up");
                Destroy(hits[i].gameObject);
                itemManager.wood += 1;
            }
        }
        if (Input.GetKeyDown(KeyCode.Space) && itemManager.unlockedItems[2])
        {
            Collider2D[] hits = Physics2D.OverlapCircleAll(
            transform.position,
            1f,
            _stoneLayerMask
            );

            for (int i = 0; i < hits.Length; i++)
            {
                print("stone picked up");
                Destroy(hits[i].gameObject);
                itemManager.stone += 1;
            }
        }

        UpdateAnimations();
    }

    void FixedUpdate()
    {
        // Input cached in Update is applied here, so key reading follows the frame rate and
        // velocity the physics step.
        rb.linearVelocity = movementInput * moveSpeed;
    }

    private void UpdateAnimations()
    {
        if (animator == null)
            return;

        bool isMoving = movementInput.sqrMagnitude > 0.0001f;

        animator.SetBool("WalkForward", false);
        animator.SetBool("WalkBackward", false);
        animator.SetBool("WalkSide", false);

        animator.SetBool("IdleForward", false);
        animator.SetBool("IdleBackward", false);
        animator.SetBool("IdleSide", false);

        if (isMoving)
        {
            // Side wins only when strictly larger, so an exact diagonal such as (0.71, 0.71) picks
            // WalkForward.
            if (Mathf.Abs(movementInput.x) > Mathf.Abs(movementInput.y))
            {
                animator.SetBool("WalkSide", true);
            }
            else if (movementInput.y > 0f)
            {
                animator.SetBool("WalkForward", true);
            }
            else
            {
                animator.SetBool("WalkBackward", true);
            }
        }
        else
        {
            if (Mathf.Abs(lastMoveDirection.x) > Mathf.Abs(lastMoveDirection.y))
            {
                animator.SetBool("IdleSide", true);
            }
            else if (lastMoveDirection.y > 0f)
            {
                animator.SetBool("IdleForward", true);
            }
            else
            {
                animator.SetBool("IdleBackward", true);
            }
        }
    }
}
