/*
 * Reads the current language's guanqia.xml into GuanKaConfig_list, with one Guanka per wave row
 * keyed by Id. getLevels gathers the rows that belong to one BigLevel and SmallLevel pair and
 * sorts them by Wave, using Guanka.CompareTo. isLevels only tests whether such a row exists. Load
 * must run before either call, since both scan the table it builds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

public class Guanka : IComparable
{
    public int id;
    public int BigLevel;
    public int SmallLevel;
    public int Wave;
    public int MonsterId;
    public int MonsterNum;
    public int MonsterDamage;
    public float MonsterSpeed;
    public int MonsterHp;
    public int BossId;
    public int BossDamage;
    public float BossSpeed;
    public int BossHp;
    public string MonsterImageName;
    public string BossImageName;
    public string NpcEffect;
    public string BossEffect;
    /// <summary>
    /// Orders rows by Wave alone. Passing an object that is not a Guanka makes the cast throw.
    /// </summary>
    public int CompareTo(object obj)
    {
        if (Wave == ((Guanka)obj).Wave)
            return 0;
        // Equal waves have already returned 0, so this test decides only the less-than case.
        if (Wave <= ((Guanka)obj).Wave)
            return -1;
        else
            return 1;
    }
}

public class GuanKaConfig
{
    public Hashtable GuanKaConfig_list;
    private static GuanKaConfig instance = new GuanKaConfig();
    public static GuanKaConfig Instance
    {
        get
        {
            return instance;
        }
    }
    public bool Load()
    {
        String xml = Utils.LoadConfig("Config/" + GameConfig.Instance.lang + "/guanqia.xml");
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.LoadXml(xml);
        XmlNode root = xmlDoc.ChildNodes.Item(1);
        GuanKaConfig_list = new Hashtable();
        for (int i = 0; i < root.ChildNodes.Count; i++)
        {
            XmlNode level = root.ChildNodes.Item(i);
            Guanka conf = new Guanka();
           // An empty attribute becomes 0. An absent attribute makes Attributes return null, so
           // reading .Value throws.
           conf.id = string.IsNullOrEmpty(level.Attributes["Id"].Value) ? 0 : Int32.Parse(level.Attributes["Id"].Value);
           conf.BigLevel = string.IsNullOrEmpty(level.Attributes["BigLevel"].Value) ? 0 : Int32.Parse(level.Attributes["BigLevel"].Value);
           conf.SmallLevel = string.IsNullOrEmpty(level.Attributes["SmallLevel"].Value) ? 0 : Int32.Parse(level.Attributes["SmallLevel"].Value);
           conf.Wave = string.IsNullOrEmpty(level.Attributes["Wave"].Value) ? 0 : Int32.Parse(level.Attributes["Wave"].Value);
           conf.MonsterId = string.IsNullOrEmpty(level.Attributes["MonsterId"].Value) ? 0 : Int32.Parse(level.Attributes["MonsterId"].Value);
           conf.MonsterNum = string.IsNullOrEmpty(level.Attributes["MonsterNum"].Value) ?0:Int32.Parse(level.Attributes["MonsterNum"].Value);
           conf.MonsterDamage = string.IsNullOrEmpty(level.Attributes["MonsterDamage"].Value) ? 0 : Int32.Parse(level.Attributes["MonsterDamage"].Value);
           conf.MonsterSpeed = string.IsNullOrEmpty(level.Attributes["MonsterSpeed"].Value) ? 0: float.Parse(level.Attributes["MonsterSpeed"].Value);
           conf.MonsterHp = string.IsNullOrEmpty(level.Attributes["MonsterHp"].Value) ? 0 : Int32.Parse(level.Attributes["MonsterHp"].Value);
           conf.BossId = string.IsNullOrEmpty(level.Attributes["BossId"].Value) ? 0 : Int32.Parse(level.Attributes["BossId"].Value);
           conf.BossDamage = string.IsNullOrEmpty(level.Attributes["BossDamage"].Value) ? 0 : Int32.Parse(level.Attributes["BossDamage"].Value);
           conf.BossSpeed = string.IsNullOrEmpty(level.Attributes["BossSpeed"].Value) ? 0 : float.Parse(level.Attributes["BossSpeed"].Value);
           conf.BossHp = string.IsNullOrEmpty(level.Attributes["BossHp"].Value) ? 0 : Int32.Parse(level.Attributes["BossHp"].Value);
           // These two names are not defaulted: an empty attribute stays an empty string.
           conf.MonsterImageName = level.Attributes["MonsterAmor"].Value;
           conf.BossImageName = level.Attributes["BossAmor"].Value;       

            // Ids must be unique. Two rows with an empty Id both become 0, and the second Add
            // throws.
            GuanKaConfig_list.Add(conf.id, conf);
        }
        return true;
    }

    /// <summary>
    /// Scans every row. Example: rows for (1,2) with waves 3, 1 and 2 come back in the order 1, 2,
    /// 3. With no match, the list is empty.
    /// </summary>
    public List<Guanka> getLevels(int BigLevel, int SmallLevel)
    {
        List<Guanka> levels = new List<Guanka>();
        foreach (DictionaryEntry item in GuanKaConfig_list)
        {
            Guanka guanka = (Guanka)item.Value;
            if (guanka.BigLevel == BigLevel && guanka.SmallLevel == SmallLevel)
            {
                levels.Add(guanka);
            }
        }
        // List.Sort is not stable, so rows that share a Wave may come back in any order.
        levels.Sort();
        return levels;
    }

    /// <summary>
    /// Uses the same filter as getLevels but returns true at the first match without building a
    /// list.
    /// </summary>
    public bool isLevels(int BigLevel, int SmallLevel)
    {
        foreach (DictionaryEntry item in GuanKaConfig_list)
        {
            Guanka guanka = (Guanka)item.Value;
            if (guanka.BigLevel == BigLevel && guanka.SmallLevel == SmallLevel)
            {
                return true;
            }
        }
        return false;
    }
}
