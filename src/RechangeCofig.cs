/*
 * Loads the recharge packs from the language folder's Rechange.xml into a Hashtable keyed by id.
 * Load must run before Rechange_config_list is read, because the table is null until then. Each
 * load replaces the table.
 */
using System;
using System.Collections;
using System.Xml;

/// <summary>
/// One row of Rechange.xml: a recharge pack's price, keyed by id (1 to 6) in Rechange_config_list.
/// </summary>
public class Rechange
{
    public int id;
    public int money;
    public string name;

    public override string ToString()
    {
        return name + ":" + money;
    }
}

public class RechangeCofig
{
    public Hashtable Rechange_config_list;
    private static RechangeCofig instance = new RechangeCofig();
    public static RechangeCofig Instance
    {
        get
        {
            return instance;
        }
    }

    public bool Load()
    {
        String xml = Utils.LoadConfig("Config/" + GameConfig.Instance.lang + "/Rechange.xml");
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.LoadXml(xml);
        // Takes the document's second child node as the root, so the first node, such as an XML
        // declaration, is skipped.
        XmlNode root = xmlDoc.ChildNodes.Item(1);
        Rechange_config_list = new Hashtable();
        for (int i = 0; i < root.ChildNodes.Count; i++)
        {
            XmlNode node = root.ChildNodes.Item(i);
            Rechange conf = new Rechange();
            // Id and Money must be integer attributes; a missing or non-numeric value throws and
            // stops the load.
            conf.id = Int32.Parse(node.Attributes["Id"].Value);
            conf.money = Int32.Parse(node.Attributes["Money"].Value);
            conf.name = node.Attributes["Name"].Value.ToString();
            // Hashtable.Add throws on a duplicate id.
            Rechange_config_list.Add(conf.id, conf);
        }
        return true;
    }
}
