using UnityEngine;

namespace Ouroboros
{
    public class Rotator : MonoBehaviour
    {
        [SerializeField] private Vector3 angularSpeed;

        // Update is called once per frame
        void Update()
        {
            // Degrees per second per axis; deltaTime keeps the spin frame-rate independent.
            transform.Rotate(angularSpeed * Time.deltaTime);
        }
    }
}
