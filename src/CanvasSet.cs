/*
 * Picks how the CanvasScaler scales the UI against a 750x1334 design size, choosing between
 * matching width and matching height from the screen's aspect ratio when the object starts.
 */
using UnityEngine;
using UnityEngine.UI;

public class CanvasSet : MonoBehaviour {
    void Start () {
        //屏幕的分辨率
        float width = 750;
        float height = 1334;
 
        float implicitH = 0;
 
        //当前实际屏幕
        float screenW = Screen.width;
        float screenH = Screen.height;
 
        //理想屏幕
        float rw = width / height;
 
        //现实屏幕
        float ri = screenW / screenH;
 
        // On a screen narrower than the design, the scaler matches width: for 1080x2400, ri is
        // 0.45 and rw is about 0.562, so implicitH becomes about 1.25. Its value only serves as a
        // flag.
        if (ri < rw)
        {
            //如果当前实际屏幕 < 理想屏幕 高 = 理想屏幕 / 实际
            implicitH = rw / ri;
        }
        //否则 不管
 
 
        CanvasScaler cs = GetComponent<CanvasScaler>();
 
        if (implicitH == 0)
        {
            cs.matchWidthOrHeight = 1;  //按照高度比例
        }
        else
        {
            cs.matchWidthOrHeight = 0;   //按照宽度比例
        }
    }
}
