/*
 * Plays the assigned sound every time this object's collider starts a collision.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Boing : MonoBehaviour
{
    public AudioSource boingSound;

    private void OnCollisionEnter(Collision collision)
    {
        boingSound.Play();
    }
}
