/*
 * Contract for objects whose speed can be read and set as a float.
 */
using UnityEngine;

public interface ISpeedChangeable
{
    void ChangeSpeed(float speed);
    float GetSpeed();
}
