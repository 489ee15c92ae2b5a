/*
 * Drives a rigidbody player from InputHandler. While moving, speed eases toward walk or sprint
 * speed, and it drops to zero when idle. Horizontal velocity is set only while a sphere under the
 * feet touches ground, and a jump adds an upward impulse only when grounded.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    public Rigidbody rb;
    public float jumpForce;

    public Transform groundCheck;
    public float groundDistance = 0.4f;
    public LayerMask groundMask;

    public bool IsGrounded
    {
        get
        {
            // Tested fresh on each read, so Move and Jump each run their own sphere check.
            return Physics.CheckSphere(groundCheck.transform.position, groundDistance, groundMask);
        }
    }

    [Header("Input")]
    public InputHandler input;

    float playerSpeed;
    public float walkSpeed;
    public float sprintSpeed;
    public float interpolation;

    void Awake()
    {
        if(input == null)
        {
            input = FindObjectOfType<InputHandler>();
            print("PlayerMovement InputHandler not assigned, assigning automatically\nplease assign one in the inspector <3");
        }
    }

    void Update()
    {
        if (input.GetMovementInput().magnitude > 0 && !input.GetSprintInput())
        {
            // Lerps by interpolation each frame; for example, from 0 toward walk speed 6 at 0.5
            // gives 3, then 4.5.
            playerSpeed = Mathf.Lerp(playerSpeed, walkSpeed, interpolation);
        }
        else if (input.GetMovementInput().magnitude > 0 && input.GetSprintInput())
        {
            playerSpeed = Mathf.Lerp(playerSpeed, sprintSpeed, interpolation);
        }
        else
        {
            playerSpeed = 0;
        }

        Move();

        Jump();
    }
    
    void Move()
    {
        if(IsGrounded)
        {
            Vector3 direction = new Vector3(input.GetMovementInput().x, 0.0f, input.GetMovementInput().y).normalized;
            direction = transform.TransformDirection(direction);
            // Keeps the current vertical velocity so gravity and jumps are not overwritten; in the
            // air the previous velocity carries on.
            rb.velocity = new Vector3(direction.x * playerSpeed, rb.velocity.y, direction.z * playerSpeed);
        }
    }

    void Jump()
    {
        if(input.GetJumpInput() && IsGrounded)
        {
            rb.AddForce(Vector3.up * jumpForce, ForceMode.Impulse);
        }
    }

    private void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawSphere(groundCheck.transform.position, groundDistance);
    }
}
