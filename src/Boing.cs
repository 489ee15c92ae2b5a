using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Boing : MonoBehaviour
{
    public AudioSource boingSound;

    private void OnCollisionEnter(Collision collision)
    {
        // Plays the AudioSource on this object, not the boingSound field.
        GetComponent<AudioSource>().Play();
    }
}
