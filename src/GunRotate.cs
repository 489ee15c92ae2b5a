/*
 * Turns the object about its local y axis by rotationSpeed degrees per second.
 */
using UnityEngine;

public class GunRotate : MonoBehaviour
{
    [SerializeField]
    private float rotationSpeed = 1f;
    void Update()
    {
        transform.Rotate(0f, rotationSpeed * Time.deltaTime, 0f);
    }
}
