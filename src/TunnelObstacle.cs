/*
 * Pushes a Player entering the trigger by adding dir times force to its rigidbody.
 */
using UnityEngine;

public class TunnelObstacle : MonoBehaviour
{
    public float force;
    public Vector3 dir;

    private void OnTriggerEnter(Collider col)
    {
        if(col.CompareTag("Player"))
        {
            col.gameObject.GetComponent<Rigidbody>().AddForce(dir * force);
        }
    }
}
