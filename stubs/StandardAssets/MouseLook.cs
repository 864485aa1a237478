// Stand-in for the Standard Assets' MouseLook: turns its object left and right by Mouse X degrees,
// or, on an object with a Camera, up and down by Mouse Y degrees (positive looks up).
using UnityEngine;

public class MouseLook : MonoBehaviour
{
    void Update ()
    {
        if (GetComponent<Camera>() == null)
        {
            transform.localRotation = transform.localRotation * Quaternion.Euler(0, Input.GetAxis("Mouse X"), 0);
        }
        else
        {
            transform.localRotation = transform.localRotation * Quaternion.Euler(-Input.GetAxis("Mouse Y"), 0, 0);
        }
    }
}
