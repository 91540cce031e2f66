using System;
using System.Collections;
using System.Xml;

/// <summary>
/// One row of award.xml: a barrier's award, keyed by id ((chapter-1)*10+barrier).
/// </summary>
public class Award
{
    public int id;
    public int money;
    public string[] ItemId;
    public string[] num;
}

public class AwardConfig
{
    public Hashtable AwardConfig_list;
    private static AwardConfig instance = new AwardConfig();
    public static AwardConfig Instance
    {
        get
        {
            return instance;
        }
    }

    public bool Load()
    {
        String xml = Utils.LoadConfig("Config/" + GameConfig.Instance.lang + "/award.xml");
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.LoadXml(xml);
        XmlNode root = xmlDoc.ChildNodes.Item(1);
        AwardConfig_list = new Hashtable();
        for (int i = 0; i < root.ChildNodes.Count; i++)
        {
            XmlNode wave = root.ChildNodes.Item(i);
            Award conf = new Award();
            conf.id = Int32.Parse(wave.Attributes["Id"].Value);
            conf.money = Int32.Parse(wave.Attributes["money"].Value);
            // ItemId and num are comma lists paired by index, so both need the same length and
            // order.
            conf.ItemId = wave.Attributes["ItemId"].Value.ToString().Split(',');
            conf.num = wave.Attributes["num"].Value.ToString().Split(',');
            AwardConfig_list.Add(conf.id, conf);
        }
        return true;
    }

    /// <summary>
    /// itemIds holds item ids and nums holds the counts at the same index. Ids outside the four
    /// handled items are ignored, and a repeated id keeps its last count.
    /// </summary>
    public userBagStage GetAwardNum(string[] itemIds,string[] nums)
    {
        userBagStage userBag=new userBagStage();
        for (int i = 0; i < itemIds.Length; i++)
        {
            if (Int32.Parse(itemIds[i]) == (int)userBagStage.ItemID.文件)
                userBag.Fire = Int32.Parse(nums[i]);
            if (Int32.Parse(itemIds[i]) == (int)userBagStage.ItemID.药水)
                userBag.Medicine = Int32.Parse(nums[i]);
            if (Int32.Parse(itemIds[i]) == (int)userBagStage.ItemID.护盾)
                userBag.Shield = Int32.Parse(nums[i]);
            if (Int32.Parse(itemIds[i]) == (int)userBagStage.ItemID.加速)
                userBag.Accelerate = Int32.Parse(nums[i]);
        }
        return userBag;
    }
}
