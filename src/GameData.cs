/*
 * Saves and loads the UserData singleton as UTF-8 XML in UserData.xml under Utils.getDataPath,
 * using XmlSerializer. CreateUserData acts only when the file does not exist yet: it seeds gold
 * and props and then writes the file. WriteUserData overwrites the file with the current state.
 * ReadUserData replaces UserData.Instance with a new object, so any reference taken before the
 * call still points to the old one.
 */
using System.Collections;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.IO;

public class GameData
{
    private static GameData instance = new GameData();

    public static GameData Instance
    {
        get
        {
            return instance;
        }
    }
    string UTF8ByteArrayToString(byte[] characters)
    {
        UTF8Encoding encoding = new UTF8Encoding();
        string constructedString = encoding.GetString(characters);
        return (constructedString);
    }

    byte[] StringToUTF8ByteArray(string pXmlString)
    {
        UTF8Encoding encoding = new UTF8Encoding();
        byte[] byteArray = encoding.GetBytes(pXmlString);
        return byteArray;
    }

    string SerializeObject(object pObject)
    {
        MemoryStream memoryStream = new MemoryStream();
        // The serializer is built for UserData, so pObject must be a UserData.
        XmlSerializer xs = new XmlSerializer(typeof(UserData));
        XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream, Encoding.UTF8);
        xs.Serialize(xmlTextWriter, pObject);
        // BaseStream is the same MemoryStream, and ToArray returns every byte written to it.
        memoryStream = (MemoryStream)xmlTextWriter.BaseStream;
        return UTF8ByteArrayToString(memoryStream.ToArray());
    }

    object DeserializeObject(string pXmlizedString)
    {
        XmlSerializer xs = new XmlSerializer(typeof(UserData));
        MemoryStream memoryStream = new MemoryStream(StringToUTF8ByteArray(pXmlizedString));
        return xs.Deserialize(memoryStream);
    }

    public void CreateUserData()
    {
        string path = Utils.getDataPath() + "/UserData.xml";
        FileInfo fi = new FileInfo(path);
        // An existing file means the player already has data, so nothing is seeded or written.
        if (fi.Exists == true)
        {
            return;
        }

        UserData.Instance.AddGold(1800); //给玩家1800金币

        //初始化玩家道具
        foreach (DictionaryEntry item in MoneyPropConfig.Instance.money_prop_list)
        {
            MoneyProp prop = (MoneyProp)item.Value;
            // Each MoneyProp row is passed to AddUserProp with its prop_id, a count of 2 and its
            // ratio.
            UserData.Instance.AddUserProp(prop.prop_id, 2, prop.ratio);
        }

        // The false argument truncates the file instead of appending to it.
        StreamWriter sw = new StreamWriter(path, false);
        string userData = SerializeObject(UserData.Instance);
        if (userData.Length > 0)
        {
            sw.Write(userData);
        }
        sw.Close();

    }

    public void WriteUserData()
    {
        string path = Utils.getDataPath() + "/UserData.xml";
        StreamWriter sw = new StreamWriter(path, false);
        string userData = SerializeObject(UserData.Instance);
        if (userData.Length > 0)
        {
            sw.Write(userData);
        }
        sw.Close();
    }

    public void ReadUserData()
    {
        string path = Utils.getDataPath() + "/UserData.xml";
        // FileMode.Open throws when the file is missing, so CreateUserData must have run before
        // this.
        FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read);
        StreamReader sr = new StreamReader(fs);
        try
        {
            string strText = sr.ReadToEnd();
            UserData.Instance = (UserData)DeserializeObject(strText);
        }
        finally
        {
            // The finally block closes both streams even if deserialization throws.
            sr.Close();
            fs.Close();
        }
    }
}
