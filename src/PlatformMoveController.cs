/*
 * Moves a rigidbody platform back and forth between two points. Each physics step it moves a
 * target position along their line by speed, and it turns round once past the far end. The beams
 * can set its speed.
 */
using UnityEngine;

public class PlatformMoveController : MonoBehaviour, ISpeedChangeable
{
    public Transform point1;
    public Transform point2;
    public float speed;
    int toPoint = 2;
    private Vector3 targetPosition;
    private Vector3 direction;
    private float totalDist;
    private Rigidbody rb;

    // Start is called before the first frame update
    void Start()
    {
        if (transform.parent != null)
        {
            point1.position += transform.parent.position;
            point2.position += transform.parent.position;
        }
            

        targetPosition = point1.position;
        direction = (point2.position - point1.position).normalized;
        totalDist = Vector3.Distance(point1.position, point2.position);
        rb = GetComponent<Rigidbody>();
        transform.position = point1.position;
    }

    private void FixedUpdate()
    {
        if (toPoint == 2)
        {
            // The step is speed world units per physics step, with no frame time; for example,
            // speed 0.1 at 50 steps a second moves 5 units a second.
            targetPosition += direction * speed;

            // Turns once the target is farther than the full span from the start point, so it can
            // overshoot the end by up to one step.
            if (Vector3.Distance(point1.position, targetPosition) > totalDist)
            {
                toPoint = 1;
            }
        }
        else
        {
            targetPosition -= direction * speed;

            if (Vector3.Distance(point2.position, targetPosition) > totalDist)
            {
                toPoint = 2;
            }
        }

        rb.MovePosition(targetPosition);
    }

    /// <summary>
    /// Returns this step's movement vector, pointing toward the point currently being approached.
    /// </summary>
    public Vector3 GetDir()
    {
        if (toPoint == 2)
        {
            return direction * speed;
        }
        else
            return direction * -speed;
    }

    private void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawSphere(point1.position, .5f);
        Gizmos.color = Color.green;
        Gizmos.DrawSphere(point2.position, .5f);
    }

    public void ChangeSpeed(float speed)
    {
        print("chnage speed");
        this.speed = speed;
    }

    public float GetSpeed()
    {
        return speed;
    }
}
