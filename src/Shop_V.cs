/*
 * Shop panel with two tabs. The static init flag picks the tab, and inits shows the matching
 * content, the tab sprites and six indicator objects. initData fills the first tab from
 * ArtShopConfig, using a limit derived from the knapsack data, and the gold tab from
 * MoneyPropConfig. init is static, so a reopened shop shows the tab last chosen.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

// 商店
public class Shop_V : MonoBehaviour
{


    /// <summary>
    /// The two tab buttons, whose sprites are swapped by inits.
    /// </summary>
    GameObject br1, br2;


    /// <summary>
    /// true shows cont0 and false shows cont1; the value is kept across panel instances.
    /// </summary>
    public static bool init = true;
    public GameObject porint;
    public GameObject item;
    public static Shop_V Instance { get; private set; }


    public GameObject porint2;
    public GameObject item2;
    /// <summary>
    /// inits shows i1, i3 and i22 for the first tab and i2, i11 and i33 for the second.
    /// </summary>
    public GameObject i1, i2, i3, i11, i22, i33;
    void Awake()
    {
        Instance = this;
        br1 = transform.Find("bg/b1").gameObject;
         br2 = transform.Find("bg/b2").gameObject;
        // Main_v's getStageBag is called before the contents are built.
        Main_v.Instance.getStageBag();
        transform.Find("bg/back").GetComponent<Button>().onClick.AddListener(Close);
        inits();
        transform.Find("bg/b1").GetComponent<Button>().onClick.AddListener(()=> {
            init = true;
            inits();
        });
        transform.Find("bg/b2").GetComponent<Button>().onClick.AddListener(()=> {
            init = false;
            inits();
        });
        initData();



    }
    public void inits()
    {
        if (init)
        {
            transform.Find("bg/cont0").gameObject.SetActive(true);
            transform.Find("bg/cont1").gameObject.SetActive(false);
            br1.GetComponent<Image>().sprite = Resources.Load("tongyong/h2", typeof(Sprite)) as Sprite;
            br2.GetComponent<Image>().sprite = Resources.Load("tongyong/l2", typeof(Sprite)) as Sprite;
            i1.SetActive(true);
            i2.SetActive(false);
            i3.SetActive(true);
            i11.SetActive(false);
            i22.SetActive(true);
            i33.SetActive(false);
        }
        else
        {
            transform.Find("bg/cont0").gameObject.SetActive(false);
            transform.Find("bg/cont1").gameObject.SetActive(true);
            br1.GetComponent<Image>().sprite = Resources.Load("tongyong/l1", typeof(Sprite)) as Sprite;
             br2.GetComponent<Image>().sprite = Resources.Load("tongyong/h1", typeof(Sprite)) as Sprite;
            i1.SetActive(false);
            i2.SetActive(true);
            i3.SetActive(false);
            i11.SetActive(true);
            i22.SetActive(false);
            i33.SetActive(true);
        }
    }
    public void initData()
    {
        // The knapsack data is a comma-separated list of integers; "3,7,5" gives a max of 7. An
        // empty or non-numeric entry makes int.Parse throw.
        string[] str_list = UIManager.UIManagerScript.getKanpackData().Split(',');
        var list = Array.ConvertAll(str_list, int.Parse);
        int max = list.Max();

        // temp is the limit for the highest knapsack value, and the loop uses it to choose which
        // entry to check.
        int temp = ArtShopConfig.Instance.getArtShopConfig_list_limit(max);
        int count = ArtShopConfig.Instance.ArtShopConfig_list.Count;
        for (int i = 0; i < count; i++)
        {
            // Both config lists are read with keys 1 to count, hence i + 1.
            ArtShop artshop = (ArtShop)ArtShopConfig.Instance.ArtShopConfig_list[i + 1];

            // Only the entry at index temp - 2 can get the last argument 0, when
            // FirstSyntTurretState at that index parses above 0; every other entry gets 1. With
            // temp 5, entry 3 checks state[3].
            if (temp - 2 == i && int.Parse(UserMsg.userTurrent.FirstSyntTurretState[temp - 2]) > 0)
            {
                NGUITools.AddChildpaota(porint, item, artshop.id, artshop.name, artshop.need_money, artshop.Icon, artshop.desc, artshop.Limit, 0);
            }
            else
            {
                NGUITools.AddChildpaota(porint, item, artshop.id, artshop.name, artshop.need_money, artshop.Icon, artshop.desc, artshop.Limit, 1);
            }


        }
        //金币商城
        int count2 = MoneyPropConfig.Instance.money_prop_list.Count;
        // Gold-shop entries are added under porint2 using item2, and name is passed in two
        // argument positions.
        for (int i = 0; i < count2; i++)
        {
            MoneyProp artshop = (MoneyProp)MoneyPropConfig.Instance.money_prop_list[i + 1];
            NGUITools.AddChildGrold(porint2, item2, artshop.item_id, artshop.name, artshop.cost, artshop.name, artshop.desc);

        }


         
    }

    void Update()
    {

    }
    /// <summary>
    /// Destroys only this panel.
    /// </summary>
    public void Close()
    {
        NGUITools.Destroy(gameObject);
    }

    private void OnDestroy()
    {

    }
}
