/*
 * Each time the object is enabled, or when Change is called, sets its scale to the Chinese size or
 * the other-language size and matches the box collider to it.
 */
using UnityEngine;

public class ChangeSpriteSize : MonoBehaviour
{
    public BoxCollider thisCollider;
    public Vector3 sizeCN;
    public Vector3 sizeEN;
    void OnEnable()
    {
        Change();
    }

    public void Change()
    {
        if (UIManager.currentLang == "Chinese")
        {
            transform.localScale = sizeCN;
            if (thisCollider != null)
            {
                // The collider takes only x and y from the chosen size, and its depth is set to
                // zero.
                thisCollider.size = new Vector3(sizeCN.x, sizeCN.y, 0);
            }
        }
        else
        {
            transform.localScale = sizeEN;
            if (thisCollider != null)
            {
                thisCollider.size = new Vector3(sizeEN.x, sizeEN.y, 0);
            }
        }
    }
}
