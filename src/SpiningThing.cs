/*
 * Spins the rigidbody about its local x axis, in the negative direction, at speed times multiplier
 * degrees per second; the beams set speed through ChangeSpeed.
 */
using UnityEngine;

public class SpiningThing : MonoBehaviour, ISpeedChangeable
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
        rb.MoveRotation(rb.rotation *
            Quaternion.Euler(-(speed * speedMultiplier * Time.deltaTime), 0.0f, 0.0f));
    }
}
