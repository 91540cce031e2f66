/*
 * Reads the current language's GoldProps.xml into gold_prop_list, keyed by PropId. Each entry
 * holds a GoldProp whose prop_levels table maps a level number to the cost and ratio for that
 * level. GetGoldPropByPropAndLevel reaches into both tables and returns null, rather than
 * throwing, when the prop or the level is missing. Load must run first.
 */
using System;
using System.Collections;
using System.Xml;

public class PropLevel
{
    public int level;
    public int cost;
    public float ratio;
}

public class GoldProp
{
    public int prop_id;
    public int max_level;
    public float max_ratio;
    public string name;
    public string unit;
    /// <summary>
    /// Keyed by the boxed int level, taken from each child element.
    /// </summary>
    public Hashtable prop_levels;
}

public class GoldPropConfig
{
    public Hashtable gold_prop_list;
    private static GoldPropConfig instance = new GoldPropConfig();
    public static GoldPropConfig Instance
    {
        get
        {
            return instance;
        }
    }
    public bool Load()
    {
        String xml = Utils.LoadConfig("Config/" + GameConfig.Instance.lang + "/GoldProps.xml");
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.LoadXml(xml);
        // Item(1) skips the first top-level node and treats the second as the root element.
        XmlNode root = xmlDoc.ChildNodes.Item(1);
        gold_prop_list = new Hashtable();
        for (int i = 0; i < root.ChildNodes.Count; i++)
        {
            XmlNode prop = root.ChildNodes.Item(i);
            GoldProp conf = new GoldProp();
            conf.prop_id = Int32.Parse(prop.Attributes["PropId"].Value);
            conf.max_level = Int32.Parse(prop.Attributes["MaxLevel"].Value);
            conf.max_ratio = Single.Parse(prop.Attributes["MaxRatio"].Value);
            conf.name = prop.Attributes["Name"].Value.ToString();
            conf.unit = prop.Attributes["Unit"].Value.ToString();
            conf.prop_levels = new Hashtable();
            
            for (int j = 0; j < prop.ChildNodes.Count; j++)
            {
                XmlNode level = prop.ChildNodes.Item(j);
                PropLevel levelobj = new PropLevel();
                levelobj.level = Int32.Parse(level.Attributes["Level"].Value);
                levelobj.cost = Int32.Parse(level.Attributes["Cost"].Value);
                levelobj.ratio = Single.Parse(level.Attributes["Ratio"].Value);
                // A repeated Level within one prop makes Add throw.
                conf.prop_levels.Add(levelobj.level, levelobj);
            }
            // A repeated PropId makes Add throw.
            gold_prop_list.Add(conf.prop_id, conf);
        }
        return true;
    }

    public PropLevel GetGoldPropByPropAndLevel(int prop_id,int level)
    {
        // The Hashtable indexer returns null for a missing key, so an unknown prop_id falls
        // through to return null.
        if(gold_prop_list[prop_id]!=null)
        {
            GoldProp gold_prop=(GoldProp)gold_prop_list[prop_id];
            if(gold_prop.prop_levels!=null && gold_prop.prop_levels[level]!=null)
            {
                return (PropLevel)gold_prop.prop_levels[level];
            }                
        }        
        return null;
    }
}
