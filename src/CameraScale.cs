using UnityEngine;

public class CameraScale : MonoBehaviour
{
    void Start()
    {
        int baseHeight = 750;
        int baseWidth = 1334;
        int actualHeight;
        // Only screens taller than the 1334:750 base change the field of view. For example,
        // 1125x2436 gives 750/1125*2436=1624, so the FOV is multiplied by 1.217.
        if (System.Convert.ToSingle(Screen.height) / Screen.width > System.Convert.ToSingle(baseWidth) / baseHeight)
        {
            actualHeight = Mathf.RoundToInt((System.Convert.ToSingle(baseHeight) / Screen.width * Screen.height));
        }
        else
        {
            actualHeight = baseWidth;
        }
        Camera cameraComponent = gameObject.GetComponent<Camera>();
        float scaleTemp = System.Convert.ToSingle(actualHeight / 1334f);
        cameraComponent.fieldOfView = cameraComponent.fieldOfView * scaleTemp;//视野范围
    }
}
