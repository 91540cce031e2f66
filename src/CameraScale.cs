/*
 * At start, widens the camera's field of view when the screen is taller than 750x1334 proportions,
 * so the design width stays in view.
 */
using UnityEngine;

public class CameraScale : MonoBehaviour
{
    void Start()
    {
        int baseWidth = 750;
        int baseHeight = 1334;
        int actualHeight;
        if ((float)Screen.height / Screen.width > (float)baseHeight / baseWidth)
        {
            // Example: at 1080x2340 the height becomes 1625, so the field of view grows by
            // 1625/1334, about 1.22.
            actualHeight = Mathf.RoundToInt((float)baseWidth / Screen.width * Screen.height);
        }
        else
        {
            actualHeight = baseHeight;
        }
        Camera cameraComponent = gameObject.GetComponent<Camera>();
        float scaleTemp = (float)actualHeight / baseHeight;
        cameraComponent.fieldOfView = cameraComponent.fieldOfView * scaleTemp;//视野范围
    }
}
