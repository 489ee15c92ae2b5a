using UnityEngine;

/// <summary>
/// Camera look: the mouse turns the body (the parent) left and right and the camera up and down.
/// </summary>
public class MouseLook : MonoBehaviour
{
    // Set from the controls settings, which drive both from one slider.
    public static float mouseXSensitivity = 100f;
    public static float mouseYSensitivity = 100f;

    void Update()
    {
        float mouseX = Input.GetAxis("Mouse X") * mouseXSensitivity * Time.deltaTime;
        float mouseY = Input.GetAxis("Mouse Y") * mouseYSensitivity * Time.deltaTime;

        transform.parent.Rotate(0f, mouseX, 0f);
        transform.Rotate(-mouseY, 0f, 0f);
    }
}
