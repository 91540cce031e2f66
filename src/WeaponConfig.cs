/*
 * Builds a level-to-Weapon lookup from the Weapon.xml of the current GameConfig language on one
 * shared instance; WeaponConfig_list stays null until Load runs, and each Load replaces it with a
 * new table.
 */
using System;
using System.Collections;
using System.Xml;

/// <summary>
/// One row of Weapon.xml: a turret level's attack and speed, keyed by level in WeaponConfig_list.
/// </summary>
public class Weapon
{
    public int level;
    public int hit;
    public float speed;
}

public class WeaponConfig
{
    public Hashtable WeaponConfig_list;
    private static WeaponConfig instance = new WeaponConfig();
    public static WeaponConfig Instance
    {
        get
        {
            return instance;
        }
    }

    public bool Load()
    {
        String xml = Utils.LoadConfig("Config/" + GameConfig.Instance.lang + "/Weapon.xml");
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.LoadXml(xml);
        // The second top-level node is read as the root, so one node, such as the XML declaration,
        // must come before the root element.
        XmlNode root = xmlDoc.ChildNodes.Item(1);
        WeaponConfig_list = new Hashtable();
        for (int i = 0; i < root.ChildNodes.Count; i++)
        {
            XmlNode node = root.ChildNodes.Item(i);
            Weapon conf = new Weapon();
            conf.level = Int32.Parse(node.Attributes["Level"].Value);
            conf.hit = Int32.Parse(node.Attributes["Hit"].Value);
            conf.speed = Single.Parse(node.Attributes["Speed"].Value);
            // A repeated Level throws here.
            WeaponConfig_list.Add(conf.level, conf);
        }
        return true;
    }
}
