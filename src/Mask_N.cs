/*
 * A popup with two buttons: back closes it and resets SdkCallBack's level to 0, while double
 * closes it and asks the SDK object to show an ad.
 */
using UnityEngine;
using UnityEngine.UI;

public class Mask_N : MonoBehaviour
{
    private Button bt_maskclose, bt_maskdouble;

    // Use this for initialization
    private void Start()
    {
        bt_maskclose = transform.Find("back").GetComponent<Button>();
        bt_maskdouble = transform.Find("double").GetComponent<Button>();
        bt_maskclose.onClick.AddListener(CloseMask);
        bt_maskdouble.onClick.AddListener(GetDouble);
    }

    // Update is called once per frame
    private void Update()
    {
    }

    private void CloseMask()
    {
        Destroy(gameObject);
        SdkCallBack.Instance.level = 0;
    }

    private void GetDouble()
    {
        // Unity destroys the object only at the end of the frame, so the ad call below still runs.
        Destroy(gameObject);
        SdkTool.Instance.jo.Call("ad_show");
    }
}
