/*
 * A Player entering this trigger opens the fled menu, frees the cursor and stops time.
 */
using UnityEngine;

public class Death : MonoBehaviour
{
    public GameObject fledMenu;
    
    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            fledMenu.SetActive(true);
            Cursor.lockState = CursorLockMode.None;
            Time.timeScale = 0f;
        }
    }

}
