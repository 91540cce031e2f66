/*
 * Builds an id-to-zhanjian lookup from the ZhanJian.xml of the current GameConfig language on one
 * shared instance; zhanjian_configlist stays null until Load runs, and each Load replaces it with
 * a fresh table.
 */
using System;
using System.Collections;
using System.Xml;

/// <summary>
/// One row of ZhanJian.xml: a warship's name, life, armour and speed, keyed by id (1001..) in zhanjian_configlist.
/// </summary>
public class zhanjian
{
    public int id;
    public string zhanjia_name;
    public int shengm;
    public int hujia;
    public int yishu;
}

public class ZhanJianCofig
{
    public Hashtable zhanjian_configlist;
    private static ZhanJianCofig instance = new ZhanJianCofig();
    public static ZhanJianCofig Instance
    {
        get
        {
            return instance;
        }
    }

    public bool Load()
    {
        String xml = Utils.LoadConfig("Config/" + GameConfig.Instance.lang + "/ZhanJian.xml");
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.LoadXml(xml);
        // Item(1) is the second top-level node, so the root element must follow one node, such as
        // the XML declaration.
        XmlNode root = xmlDoc.ChildNodes.Item(1);
        zhanjian_configlist = new Hashtable();
        for (int i = 0; i < root.ChildNodes.Count; i++)
        {
            XmlNode node = root.ChildNodes.Item(i);
            zhanjian conf = new zhanjian();
            conf.id = Int32.Parse(node.Attributes["Id"].Value);
            conf.zhanjia_name = node.Attributes["Name"].Value.ToString();
            conf.shengm = Int32.Parse(node.Attributes["Shengm"].Value);
            conf.hujia = Int32.Parse(node.Attributes["Hujia"].Value);
            conf.yishu = Int32.Parse(node.Attributes["Yishu"].Value);
            // A repeated Id throws from Add, and a missing attribute makes .Value throw, leaving
            // the table part-filled.
            zhanjian_configlist.Add(conf.id, conf);
        }
        return true;
    }
}
