/*
 * Shows a pickup prompt while the player is inside the trigger. On E, it swaps the pickup object
 * for the one to activate and shows the charge bar. Start also hands the bar's image to
 * GunController.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GunPickup : MonoBehaviour
{
    public GameObject objectToPickup;
    public GameObject objectToActivate;
    public GameObject pickupInfoPanel;
    private bool isCloseEnough = false;
    private bool isPickedUp = false;
    public GameObject chargeBar;

    private void Start()
    {
        GunController.chargeBar = chargeBar.transform.Find("ChargeBar").GetComponent<Image>();

    }
    void Update()
    {
        // Needs all three at once: E pressed this frame, the player in range and the prompt still
        // shown.
        if (Input.GetKeyDown(KeyCode.E) && isCloseEnough && pickupInfoPanel.activeSelf)
        {
            pickupInfoPanel.SetActive(false);
            objectToPickup.SetActive(false);
            objectToActivate.SetActive(true);
            chargeBar.SetActive(true);
            isPickedUp = true;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        // After pickup, entering or leaving the trigger no longer touches the prompt.
        if (other.CompareTag("Player") && !isPickedUp)
        {
            pickupInfoPanel.SetActive(true);
            isCloseEnough = true;

        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player") && !isPickedUp)
        {
            pickupInfoPanel.SetActive(false);
            isCloseEnough = false;
        }
    }
}
