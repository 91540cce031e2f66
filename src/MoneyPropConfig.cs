/*
 * Reads the current language's MoneyProps.xml into money_prop_list, with one MoneyProp row per
 * item keyed by ItemId. Rows can be found by prop_id, or by a prop name that is first mapped to a
 * prop_id. GameData.CreateUserData walks this list to seed a new player's props, so Load must run
 * before it.
 */
using System;
using System.Xml;
using System.Collections;

public class MoneyProp
{
    public int item_id;
    public int prop_id;
    public string name;
    public string desc;
    public int num;
    public float ratio;
    public int cost;
    public string unit;
}

public class MoneyPropConfig
{
    public Hashtable money_prop_list;
    private static MoneyPropConfig instance = new MoneyPropConfig();

    public static MoneyPropConfig Instance
    {
        get
        {
            return instance;
        }
    }

    public bool Load()
    {
        String xml = Utils.LoadConfig("Config/" + GameConfig.Instance.lang + "/MoneyProps.xml");
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.LoadXml(xml);

        XmlNode root = xmlDoc.ChildNodes.Item(1);

        money_prop_list = new Hashtable();
        for (int i = 0; i < root.ChildNodes.Count; i++)
        {
            XmlNode item = root.ChildNodes.Item(i);
            MoneyProp conf = new MoneyProp();

            conf.item_id = Int32.Parse(item.Attributes["ItemId"].Value);
            conf.prop_id = Int32.Parse(item.Attributes["PropId"].Value);
            conf.name = item.Attributes["Name"].Value.ToString();
            conf.desc = item.Attributes["Desc"].Value.ToString();
            conf.num = Int32.Parse(item.Attributes["Num"].Value); 
            conf.ratio = Single.Parse(item.Attributes["Ratio"].Value);
            conf.cost = Int32.Parse(item.Attributes["Cost"].Value);
            conf.unit = item.Attributes["Unit"].Value.ToString();

            // The table is keyed by item_id rather than prop_id, which is why prop lookups scan
            // it.
            money_prop_list.Add(conf.item_id, conf);
        }
        return true;
    }

    public MoneyProp getMoneyPropByPropId(int prop_id)
    {
        // If several items share a prop_id, the first one in Hashtable enumeration order is
        // returned.
        foreach (DictionaryEntry item in money_prop_list)
        {
            MoneyProp p = (MoneyProp)item.Value;
            if (p.prop_id == prop_id)
            {
                return p;
            }
        }
        return null;
    }

    /// <summary>
    /// Only these four names map to a prop id. Any other name, including null, returns -1.
    /// </summary>
    public int StringToPropId(string name)
    {
        switch (name)
        {
            case "FirePower":
                return 15;
            case "FixBox":
                return 11;
            case "Shield":
                return 14;
            case "Speed":
                return 12;
        }
        return -1;
    }

    public MoneyProp getMoneyPropByPropName(string name)
    {
        // An unknown name gives -1, and the lookup then returns null unless some row has PropId
        // -1.
        int prop_id = StringToPropId(name);
        return getMoneyPropByPropId(prop_id);
    }
}
