/*
 * Starts the boss cutscene the first time the player enters this trigger, hiding the player while
 * it plays. The other public methods swap the pen objects and play one-shot clips. PostCutscene
 * hands control back by turning off the cutscene camera, re-enabling the player and destroying
 * this object.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Playables;

public class BossCutsceneController : MonoBehaviour
{
    public PlayableDirector director;
    public PlayableAsset bossCutscene;
    public GameObject pen;
    public GameObject bossPen;
    public AudioSource source;
    public AudioClip clip;
    public AudioClip viiClip;
    /// <summary>
    /// Set after the first player entry, so entering the trigger again cannot restart the cutscene.
    /// </summary>
    bool triggered;
    public GameObject player;
    public GameObject cam;


    public void ChangePen()
    {
        //active = bossfight level
        //not active = tutorial level
        bossPen.SetActive(true);
        pen.SetActive(false);
    }

    public void PlayBossSebaSound()
    {
        source.PlayOneShot(clip);
    }

    public void PlayViiSound()
    {
        source.PlayOneShot(viiClip);
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player") && !triggered)
        {
            player.SetActive(false);
            triggered = true;
            director.Play(bossCutscene);
        }
    }

    public void PostCutscene()
    {
        cam.SetActive(false);
        player.SetActive(true);

        Destroy(gameObject);
    }
}
