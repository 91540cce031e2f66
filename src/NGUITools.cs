/*
 * Builds the rows for the reward list, the turret shop and the item shop. Each row is cloned from
 * a template, placed under a parent, and given text and sprites from Resources. Each child is
 * looked up by a fixed name ("icon", "num", "name", "money", "desc", "lock", "by"), so templates
 * must contain them. Shop rows also get a buy-button component. Prices go through the main
 * screen's number formatting.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 游戏自己的列表行：奖励、炮塔商店、道具商店
/// </summary>
public static partial class NGUITools
{
    private static GameObject AddRow(GameObject parent, GameObject template, string name)
    {
        GameObject go = UnityEngine.Object.Instantiate(template) as GameObject;
        // Passing false keeps the template's local layout instead of its world position under the
        // new parent.
        go.transform.SetParent(parent.transform, false);
        go.name = name;
        // Activated so that a hidden template still yields a visible row.
        go.SetActive(true);
        return go;
    }

    /// <summary>
    /// 奖励行：道具图标和数量
    /// </summary>
    public static GameObject AddChildAward(GameObject parent, GameObject template, string itemId, int num, int money)
    {
        // The row is named after the item id, so it can be found by that id among its siblings.
        GameObject go = AddRow(parent, template, itemId);
        go.transform.Find("icon").GetComponent<Image>().sprite = Resources.Load("daoju/" + itemId, typeof(Sprite)) as Sprite;
        go.transform.Find("num").GetComponent<Text>().text = num.ToString();
        return go;
    }

    /// <summary>
    /// 炮塔商店行：背包最高等级不到 limit 时锁住；type 0 看视频领取，1 金币购买
    /// </summary>
    public static GameObject AddChildpaota(GameObject parent, GameObject template, int id, string name, int need_money, string icon, string desc, int limit, int type)
    {
        GameObject go = AddRow(parent, template, id.ToString());
        go.transform.Find("name").GetComponent<Text>().text = name;
        go.transform.Find("money").GetComponent<Text>().text = moneyToString(need_money.ToString());
        go.transform.Find("icon").GetComponent<Image>().sprite = Resources.Load("paota2/" + icon, typeof(Sprite)) as Sprite;
        go.transform.Find("desc").GetComponent<Text>().text = desc;
        // The highest level in the bag. For a bag "0,3,1", max is 3, so a row with a limit of 4
        // stays locked.
        int max = UIManager.UIManagerScript.getKanpackData().Split(',').Max(x => int.Parse(x));
        go.transform.Find("lock").gameObject.SetActive(max < limit);
        // Type 0 shows the watch-video icon; any other value shows the buy icon.
        go.transform.Find("by").GetComponent<Image>().sprite = Resources.Load(type == 0 ? "shop/kanshipin" : "shop/goumai", typeof(Sprite)) as Sprite;
        go.AddComponent<byShopbutton>();
        return go;
    }

    /// <summary>
    /// 道具商店行：看视频领取
    /// </summary>
    public static GameObject AddChildGrold(GameObject parent, GameObject template, int item_id, string name, int cost, string icon, string desc)
    {
        GameObject go = AddRow(parent, template, item_id.ToString());
        go.transform.Find("name").GetComponent<Text>().text = name;
        go.transform.Find("money").GetComponent<Text>().text = moneyToString(cost.ToString());
        go.transform.Find("icon").GetComponent<Image>().sprite = Resources.Load("daoju/" + icon, typeof(Sprite)) as Sprite;
        go.transform.Find("desc").GetComponent<Text>().text = desc;
        go.AddComponent<byGrodbutton>();
        return go;
    }

    /// <summary>
    /// 数值标签转换，同主界面
    /// </summary>
    public static string moneyToString(string moneys)
    {
        // Uses the same formatting as the main screen, so prices match there.
        return Main_v.moneyToString(moneys);
    }
}
