/*
 * Reads the current language's MoneyGolds.xml into money_gold_list, with one MoneyGold purchase
 * pack per row keyed by Id. Packs can then be found by id, by price or by product id. Each lookup
 * returns null when nothing matches. Load must run first.
 */
using System;
using System.Xml;
using System.Collections;

public class MoneyGold
{
    public int id;
    public string name;
    public int gold;
    public double money;
    public string money_unit;
    public string gold_unit;
    public double usd;
    public string product_id;
    public string desc;
}

public class MoneyGoldConfig
{
    public Hashtable money_gold_list;
    private static MoneyGoldConfig instance = new MoneyGoldConfig();

    public static MoneyGoldConfig Instance
    {
        get
        {
            return instance;
        }
    }

    public bool Load()
    {
        String xml = Utils.LoadConfig("Config/" + GameConfig.Instance.lang + "/MoneyGolds.xml");
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.LoadXml(xml);

        XmlNode root = xmlDoc.ChildNodes.Item(1);

        money_gold_list = new Hashtable();
        for (int i = 0; i < root.ChildNodes.Count; i++)
        {
            XmlNode moneygold = root.ChildNodes.Item(i);
            MoneyGold conf = new MoneyGold();

            conf.id = Int32.Parse(moneygold.Attributes["Id"].Value);
            conf.name = moneygold.Attributes["Name"].Value.ToString();
            conf.gold = Int32.Parse(moneygold.Attributes["Gold"].Value);
            // Money and USD are parsed as doubles.
            conf.money = Double.Parse(moneygold.Attributes["Money"].Value); 
            conf.money_unit = moneygold.Attributes["MoneyUnit"].Value.ToString();
            conf.gold_unit = moneygold.Attributes["GoldUnit"].Value.ToString();
            conf.usd = Double.Parse(moneygold.Attributes["USD"].Value);
            conf.product_id = moneygold.Attributes["ProductId"].Value.ToString();
            conf.desc = moneygold.Attributes["Desc"].Value.ToString();
            
            money_gold_list.Add(conf.id, conf);
        }
        return true;
    }

    public MoneyGold getMoneyGoldByItemId(int item_id)
    {
        // The Hashtable indexer returns null for an unknown id, and casting null succeeds.
        return (MoneyGold)money_gold_list[item_id];
    }

    public MoneyGold getMoneyGoldByMoneyCode(int moneycode)
    {
        foreach (DictionaryEntry item in money_gold_list)
        {
            MoneyGold mg = (MoneyGold)item.Value;
            // The int is widened to double before the comparison, so only whole-number prices can
            // match: 6.0 matches 6, and 6.5 never does. If several packs share a price, Hashtable
            // enumeration order decides which one is returned.
            if (moneycode == mg.money)
            {
                return mg;
            }
        }
        return null;
    }

    public MoneyGold getMoneyGoldByProductId(string product_id)
    {
        foreach (DictionaryEntry item in money_gold_list)
        {
            MoneyGold mg = (MoneyGold)item.Value;
            // String equality here is ordinal and case-sensitive.
            if (product_id == mg.product_id)
            {
                return mg;
            }
        }
        return null;
    }
}
