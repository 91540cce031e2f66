/*
 * Reads the current language's ArtShop_Config.xml into a Hashtable of ArtShop rows keyed by id,
 * then answers lookups by id and how many items a given value unlocks. Load must run first,
 * because both lookups read ArtShopConfig_list and Load rebuilds it from scratch.
 */
using System;
using System.Collections;
using System.Xml;

public class ArtShop
{
	public int id;
	public int need_money;
	public   string name;
	public   string Icon;
	public  string desc;
	public int Limit;
}


public class ArtShopConfig
{
	public Hashtable ArtShopConfig_list;
	private static ArtShopConfig instance = new ArtShopConfig();
		
	public static ArtShopConfig Instance{
		get{
			return instance;
		}
	}
	public bool Load()
	{
		String xml = Utils.LoadConfig("Config/"+GameConfig.Instance.lang+"/ArtShop_Config.xml");
		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.LoadXml(xml);
		
		// Item(1) skips the first top-level node and treats the second as the root element.
		XmlNode root = xmlDoc.ChildNodes.Item (1);
		ArtShopConfig_list = new Hashtable ();
		for (int i = 0; i < root.ChildNodes.Count; i++) {
			XmlNode level = root.ChildNodes.Item(i);
			ArtShop conf=new ArtShop();
			conf.id=Int32.Parse(level.Attributes["Id"].Value);
			conf.need_money=Int32.Parse(level.Attributes["Need_moeny"].Value);
			conf.name=level.Attributes["Name"].Value.ToString();
			conf.Icon=level.Attributes["Icon"].Value.ToString();
			conf.desc=level.Attributes["desc"].Value.ToString();
			conf.Limit=Int32.Parse(level.Attributes["Limit"].Value);
			// Hashtable.Add throws if two rows share an Id.
			ArtShopConfig_list.Add(conf.id,conf);
		}
		return true;
	}
	public ArtShop getArtShopConfig_listId(int prop_id)
	{
		// A linear scan over the values; it returns null when no row has the id.
		foreach(DictionaryEntry item in ArtShopConfig_list)
		{
			ArtShop p = (ArtShop)item.Value;
			if (p.id == prop_id) 
			{
				return p;
			}
		}	
		return null;
	}
	//玩家最大法力值对民间工艺品是否解锁及解锁最大数量
	public int getArtShopConfig_list_limit(int max)//max不包下标
	{
		int result=0;
		// Reads keys 1 to Count in order and stops at the first row whose Limit exceeds max. The
		// result is the last id passed. Example: with Limits 0, 50 and 100 and max 60, it returns
		// 2. An empty table gives 0.
		for(int i = 1; i <= ArtShopConfig_list.Count; i++)
		{
			ArtShop p = (ArtShop)ArtShopConfig_list[i];
            if(max< p.Limit)			
			{
			   break;		
			}
		    result=p.id;	
		}
		return result;
	}


}
