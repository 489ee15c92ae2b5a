/*
 * Spins the rigidbody about its local z axis at speed times multiplier degrees per second; the
 * beams set speed through ChangeSpeed.
 */
using UnityEngine;

public class FanSpin : MonoBehaviour, ISpeedChangeable
{
    public float speed;
    public float speedMultiplier;
    public Rigidbody rb;

    public void ChangeSpeed(float speed)
    {
        this.speed = speed;
    }

    public float GetSpeed()
    {
        return speed;
    }
    void FixedUpdate()
    {
        rb.MoveRotation(rb.rotation * Quaternion.Euler(0, 0, speed * speedMultiplier * Time.deltaTime));
    }
}
