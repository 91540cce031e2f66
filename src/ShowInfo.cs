/*
 * Shows a store item's description while the pointer is over it. The item is looked up in
 * StoreItem by the hovered object's parent name, and the text goes into the "Info" Text under
 * "BG".
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class ShowInfo : MonoBehaviour , IPointerEnterHandler,IPointerExitHandler {
    private Text ItemInfo;
    // Use this for initialization
    void Start () {
        // Needs an active object named "BG" with a child "Info" that carries a Text.
        ItemInfo = GameObject.Find("BG").transform.Find("Info").gameObject.GetComponent<Text>();
    }
    
    // Update is called once per frame
    void Update () {
		
	}
    public void OnPointerEnter(PointerEventData eventData)
    {
        // The parent name must have been registered with StoreItem.Store, since GetItem returns
        // null for unknown names.
        var item = StoreItem.GetItem(eventData.pointerEnter.transform.parent.name);
        ItemInfo.text = item.Description;
    }

    public void OnPointerExit(PointerEventData eventData) {
        
    }
}
