/*
 * Drags a bag item and, on release, sells, equips, merges, swaps or moves it, based on what lies
 * under the pointer. The bag is one comma-separated string in UserMsg.userbag.Baginfo, one level
 * per cell, with 0 for empty. The field index is this item's cell in that string. Each change
 * rewrites the string locally first, then posts it to the server. The server's reply then
 * refreshes the main screen.
 */
using System;
using System.Linq;
using LitJson;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 背包里的炮塔拖动：合成、移动、交换、装备、出售；index 是所在格子。
/// </summary>
public class DragMove : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public int index;
    /// <summary>
    /// The cell the drag began in; the item and any swapped item return to it.
    /// </summary>
    private Transform startParent;
    private Action<JsonData> callback;

    public void OnBeginDrag(PointerEventData eventData)
    {
        startParent = transform.parent;
        // The delete area is shown only while a drag is in progress and is hidden again in
        // OnEndDrag.
        Main_v.Instance.SetDeleteActive(true);
        Main_v.Instance.reinfodeletenum(transform);
    }

    public void OnDrag(PointerEventData eventData)
    {
        transform.position = eventData.position;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        Main_v.Instance.SetDeleteActive(false);
        //先放回原来的格子
        transform.SetParent(startParent);
        transform.localPosition = Vector3.zero;

        string[] str = UserMsg.userbag.Baginfo.Split(',');
        int level = int.Parse(str[index]);
        // Walks up from the object under the pointer to the root, and the first matching ancestor
        // decides the action. If pointerEnter is null, the loop never runs.
        for (Transform t = eventData.pointerEnter != null ? eventData.pointerEnter.transform : null; t != null; t = t.parent)
        {
            if (t.gameObject == Main_v.Instance.delete)
            {
                //出售
                str[index] = "0";
                SaveBag(str);
                Main_v.Instance.CheckDeleteAromG(gameObject, level);
                return;
            }
            if (t.name == "chuan")
            {
                //装备
                Main_v.Instance.currentWeapon = gameObject;
                Main_v.Instance.RefreshCurrentWeapon(gameObject, gameObject, level);
                return;
            }
            if (t.name.StartsWith("UCell"))
            {
                // The cell number comes from the name, for example "UCell7" gives 7, which must be
                // a valid position in str.
                DropOnCell(str, int.Parse(t.name.Substring("UCell".Length)), t, level);
                return;
            }
        }
    }

    private void DropOnCell(string[] str, int target, Transform cell, int level)
    {
        // Dropping on its own cell changes nothing; the item is already back in place.
        if (target == index)
        {
            return;
        }
        // Merge needs equal levels in both cells and a level below the number of ArtShopConfig
        // entries, so the top level cannot merge further.
        if (str[target] == str[index] && level < ArtShopConfig.Instance.ArtShopConfig_list.Count)
        {
            //合成
            int max = str.Max(x => int.Parse(x));
            GameObject targetItem = cell.GetChild(0).gameObject;
            str[target] = (level + 1).ToString();
            str[index] = "0";
            SaveBag(str);
            Main_v.Instance.RefreshCurrentWeapon(gameObject, targetItem, level + 1);
            if (level + 1 > max)
            {
                GameObject icon = Instantiate(Resources.Load("Prefabs/IconShow"), UIManager.UIManagerScript.transform) as GameObject;
                icon.GetComponent<IconShow>().setIconImage(level + 1);
            }
            if (GameAdvertMsg.Instance.RefreshCurrentWeaponVideo(level))
            {
                SdkCallBack.Instance.level = level + 1;
                Main_v.Instance.GetMask();
            }
            return;
        }
        // An occupied target cell sends its item to this item's old cell; an empty one makes this
        // a plain move.
        if (str[target] != "0")
        {
            //交换
            Transform other = cell.GetChild(0);
            other.SetParent(startParent);
            other.localPosition = Vector3.zero;
        }
        //移动
        transform.SetParent(cell);
        transform.localPosition = Vector3.zero;
        // Swapping the two entries covers both cases: a move leaves "0" in the old cell, and a
        // swap exchanges the two levels.
        string temp = str[target];
        str[target] = str[index];
        str[index] = temp;
        SaveBag(str);
    }

    private void SaveBag(string[] str)
    {
        string bag = string.Join(",", str);
        // The local bag is updated before the request goes out, so later drags see the new layout
        // even if the post fails.
        UserMsg.userbag.Baginfo = bag;
        JsonData json = new JsonData();
        json["id"] = PlayerPrefs.GetString("uuid");
        json["bagInfo"] = bag;
        HttpTool.Instance.Post(NetTool.Instance.dokanpack, json.ToJson(), callback = (JsonData res) =>
        {
            // The server's data field, split on commas, is what refreshes the main screen.
            Main_v.Instance.dorekanpack(res["data"].ToString().Split(','));
            Main_v.Instance.RefreshZao();
        });
    }
}
