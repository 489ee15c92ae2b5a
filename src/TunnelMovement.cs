/*
 * Once triggered is set, moves the character controller each frame along dir, scaled by speed and
 * frame time.
 */
using UnityEngine;

public class TunnelMovement : MonoBehaviour
{
    public float speed = 12f;
    public CharacterController controller;
    public Vector3 dir;

    public bool triggered = false;

    void Start()
    {
        
    }

    void Update()
    {
        if(triggered)
        {
            controller.Move(dir * (speed * Time.deltaTime));
        }
    }
}
