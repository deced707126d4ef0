/*
 * Moves the player from axis input through a Rigidbody2D, picks the walking animation and facing,
 * and on Space collects nearby flowers, trees and stones for money. Update reads the input and
 * does the gathering, and FixedUpdate applies the stored input as velocity. Trees need tool slot 1
 * unlocked in PlayerItemManager, and stones need slot 2.
 */
using System;
using UnityEngine;


public class PlayerMovement : MonoBehaviour
{
    [Header("Movement")]
    public float moveSpeed;
    private Rigidbody2D rb;
    private Vector2 movementInput;
    private ShopSystem shop;
    public LayerMask _flowerLayerMask;
    public LayerMask _treeLayerMask;
    public LayerMask _stoneLayerMask;
    public Animator animator;
    public PlayerItemManager itemManager;
    public CropField cropField;


    void Awake()
    {
        // Overrides any speed set in the inspector.
        moveSpeed = 5f;
        rb = GetComponent<Rigidbody2D>();
        shop = FindAnyObjectByType<ShopSystem>();
        itemManager = FindAnyObjectByType<PlayerItemManager>();
        animator = GetComponent<Animator>();
    }

    void Update()
    {
        movementInput.x = Input.GetAxisRaw("Horizontal");
        movementInput.y = Input.GetAxisRaw("Vertical");
        // Normalizing keeps diagonal movement at the same speed as straight movement: (1, 1)
        // becomes about (0.71, 0.71).
        movementInput = movementInput.normalized;


        if (Input.GetKeyDown(KeyCode.Space))
        {
           
                // Every flower within 0.5 units is collected in one press, and each one pays
                // separately.
                Collider2D[] hitColliders = Physics2D.OverlapCircleAll(transform.position, 0.5f, _flowerLayerMask);

                for (int i = 0; i < hitColliders.Length; i++)
                {
                    print("flower picked up");
                    Destroy(hitColliders[i].gameObject);
                    // The int overload of Random.Range excludes its maximum, so a flower pays 2 to
                    // 4, a tree 6 to 9 and a stone 10 to 14.
                    itemManager.money += UnityEngine.Random.Range(2, 5);
                }
        }
        if (Input.GetKeyDown(KeyCode.Space) && itemManager.unlockedItems[1] == true)
        {
            Collider2D[] hitColliders = Physics2D.OverlapCircleAll(transform.position, 0.5f, _treeLayerMask);

            for (int i = 0; i < hitColliders.Length; i++)
            {
                print("tree picked up");
                Destroy(hitColliders[i].gameObject);
                itemManager.money += UnityEngine.Random.Range(6, 10);
            }
        }
        if (Input.GetKeyDown(KeyCode.Space) && itemManager.unlockedItems[2] == true)
        {
            Collider2D[] hitColliders = Physics2D.OverlapCircleAll(transform.position, 0.5f, _stoneLayerMask);

            for (int i = 0; i < hitColliders.Length; i++)
            {
                print("stone picked up");
                Destroy(hitColliders[i].gameObject);
                itemManager.money += UnityEngine.Random.Range(10, 15);
            }
        }

        // All three flags are cleared each frame so that at most one is set below.
        animator.SetBool("isMovingFront", false);
        animator.SetBool("isMovingBack", false);
        animator.SetBool("isMovingSide", false);

        if (movementInput.magnitude > 0)
        {

            // Vertical input wins, so a diagonal such as (0.71, 0.71) plays the back animation.
            // The side animation plays only for purely horizontal input.
            if (movementInput.y > 0)
            {
                animator.SetBool("isMovingBack", true);

            }
            else if (movementInput.y < 0)
            {
                animator.SetBool("isMovingFront", true);
            }
            else if (movementInput.x != 0)
            {
                animator.SetBool("isMovingSide", true);
            }
        }

        // With no horizontal input, the scale keeps the last facing.
        if (movementInput.x < 0)
        {
            transform.localScale = new Vector3(1, 1, 1);
        }
        if (movementInput.x > 0)
        {
            transform.localScale = new Vector3(-1, 1, 1);
        }
    }
    void FixedUpdate()
    {
        // Each physics step reuses the input Update stored most recently.
        rb.linearVelocity = movementInput * moveSpeed;
    }


}
