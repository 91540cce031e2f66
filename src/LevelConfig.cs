/*
 * Reads the current language's Levels.xml into a three-tier tree of nested Hashtables: levels
 * keyed by LevelId, their sub levels keyed by SubLevelId, and their NPCs keyed by NpcId. getLevel
 * and getSubLevel walk down this tree. getNextLevelAndSubLevelId computes progress from ids alone
 * and never consults the loaded data. Load must run before either lookup.
 */
using System;
using System.Xml;
using System.Collections;

public class NpcInfo
{
    public int npc_id;
    public float blood;
    public float damage;
    public int num;
    public int boss;
}

public class SubLevelInfo
{
    public int sub_level_id;
    public string sub_level_name;
    public int npc_num;
    public int wave_num;
    public float wave_interval;
    public Hashtable npcs;
}

public class LevelInfo
{
    public int level_id;
    public string level_name;
    public int sub_level_num;
    public float wave_interval;
    public Hashtable sub_levels;
}

public class LevelConfig
{
    /// <summary>
    /// A fixed count used only by getNextLevelAndSubLevelId to decide when to move to the next
    /// level. It does not depend on each level's sub_level_num.
    /// </summary>
    public int max_sub_level_num = 3;
    public int levels_num;
    public Hashtable levels;

    private static LevelConfig instance = new LevelConfig();

    public static LevelConfig Instance
    {
        get
        {
            return instance;
        }
    }

    public bool Load()
    {
        String xml = Utils.LoadConfig("Config/" + GameConfig.Instance.lang + "/Levels.xml");
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.LoadXml(xml);

        // Item(1) skips the first top-level node and treats the second as the root element.
        XmlNode root = xmlDoc.ChildNodes.Item(1);

        levels_num = root.ChildNodes.Count;
        levels = new Hashtable();
        for (int i = 0; i < root.ChildNodes.Count; i++)
        {
            XmlNode level = root.ChildNodes.Item(i);
            LevelInfo li = new LevelInfo();
            li.level_id = Int32.Parse(level.Attributes["LevelId"].Value);
            li.level_name = level.Attributes["Name"].Value.ToString();
            // Counted from the child nodes, not read from an attribute.
            li.sub_level_num = level.ChildNodes.Count;
            li.sub_levels = new Hashtable();

            li.wave_interval = Single.Parse(level.Attributes["WaveInterval"].Value);
            for (int j = 0; j < level.ChildNodes.Count; j++)
            {
                XmlNode sub_level = level.ChildNodes.Item(j);
                SubLevelInfo sli = new SubLevelInfo();
                sli.sub_level_id = Int32.Parse(sub_level.Attributes["SubLevelId"].Value);
                sli.sub_level_name = sub_level.Attributes["Name"].Value.ToString();
                sli.npc_num = Int32.Parse(sub_level.Attributes["NpcNum"].Value);
                sli.wave_num = Int32.Parse(sub_level.Attributes["WaveNum"].Value);
                sli.wave_interval = Single.Parse(sub_level.Attributes["WaveInterval"].Value);
                sli.npcs = new Hashtable();

                for (int k = 0; k < sub_level.ChildNodes.Count; k++)
                {
                    XmlNode npc = sub_level.ChildNodes.Item(k);
                    NpcInfo ni = new NpcInfo();
                    ni.npc_id = Int32.Parse(npc.Attributes["NpcId"].Value);
                    ni.blood = Single.Parse(npc.Attributes["Blood"].Value);
                    ni.damage = Single.Parse(npc.Attributes["Damage"].Value);
                    ni.num = Int32.Parse(npc.Attributes["Num"].Value);
                    ni.boss = Int32.Parse(npc.Attributes["Boss"].Value);

                    // A repeated NpcId within one sub level makes Add throw, as do repeated
                    // SubLevelId and LevelId values further up.
                    sli.npcs.Add(ni.npc_id,ni);
                }
                li.sub_levels.Add(sli.sub_level_id,sli);
            }
            levels.Add(li.level_id,li);
        }
        return true;
    }

    /// <summary>
    /// Examples: (0,0) gives (1,1); (2,0) gives (2,1); (2,1) gives (2,2); (2,3) gives (3,1) because
    /// 3 equals max_sub_level_num. (0,5) matches neither branch and gives (0,0). The result holds
    /// boxed ints under "next_level_id" and "next_sub_level_id". Nothing checks that the next level
    /// exists.
    /// </summary>
    public Hashtable getNextLevelAndSubLevelId(int currentLevelId, int currentSubLevelId)
    {
        Hashtable result = new Hashtable();
        int next_level_id = 0;
        int next_sub_level_id = 0;
        if (currentLevelId == 0 && currentSubLevelId == 0)
        {
            next_level_id = 1;
            next_sub_level_id = 1;
        }
        else if (currentLevelId != 0)
        {
            if (currentSubLevelId == 0)
            {
                next_level_id = currentLevelId;
                next_sub_level_id = currentSubLevelId + 1;
            }
            else if (currentSubLevelId == this.max_sub_level_num)
            {
                next_level_id = currentLevelId + 1;
                next_sub_level_id = 1;
            }
            else
            {
                next_level_id = currentLevelId;
                next_sub_level_id = currentSubLevelId + 1;
            }
        }
        result.Add("next_level_id", next_level_id);
        result.Add("next_sub_level_id", next_sub_level_id);
        return result;
    }

    public LevelInfo getLevel(int level_id)
    {
        // Returns null for an unknown level_id.
        return (LevelInfo)this.levels[level_id];
    }

    public SubLevelInfo getSubLevel(int level_id, int sub_level_id)
    {
        // An unknown level_id makes getLevel return null, so reading sub_levels throws. An unknown
        // sub_level_id returns null.
        return (SubLevelInfo)this.getLevel(level_id).sub_levels[sub_level_id];
    }
}
