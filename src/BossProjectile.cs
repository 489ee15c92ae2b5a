using UnityEngine;

public class BossProjectile : MonoBehaviour, ISpeedChangeable
{
    //Speed of bullet
    public float speed = 0.7f;

    //Bullets Rigidbody to make it move involving physics
    public Rigidbody rb;

    private void Update()
    {
        Move();
    }

    //Bullet shooting forwards
    public void Move()
    {
        // Velocity is set every frame, so speed changes take effect at once and outside forces are
        // overwritten.
        rb.velocity = transform.right * speed;
    }

    public void ChangeSpeed(float speed)
    {
        this.speed = speed;
    }

    public float GetSpeed()
    {
        return speed;
    }
}
