/*
 * Stops game time, then moves the Image to the world origin and fades its material.
 * SetUpdate(true) makes both tweens use unscaled time, so they still play while timeScale is 0.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;

public class UIMain : UIBehaviour
{
    // Use this for initialization
    void Start () {
        Time.timeScale = 0;
        Image image=transform.Find("Image").GetComponent<Image>();
        Tweener tweenMove = image.rectTransform.DOMove(Vector3.zero, 1f).SetUpdate(true).SetEase(Ease.Unset);
        tweenMove.onComplete=()=> { Debug.Log("移动完毕事件"); };
        image.material.DOFade(0f, 1f).SetUpdate(true).onComplete=()=> { Debug.Log("褪色完毕事件"); };
    }

    void OnDrag(GameObject go)
    {
        Debug.Log(go.name);
    }
}
