/*
 * When an object tagged Player enters this trigger, shows the cutscene object and hides the
 * player.
 */
using UnityEngine;

public class CutScene1 : MonoBehaviour
{
    public GameObject cutscene;
    public GameObject player;
    void OnTriggerEnter(Collider other)
    {
      if(other.gameObject.tag == "Player")
        {
            cutscene.SetActive(true);
            player.SetActive(false);
        }  
    }
}
