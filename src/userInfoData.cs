/// <summary>
/// Player profile with every field held as text. Money is the field the shown code uses: callers
/// parse it with int.Parse, change it and write it back with ToString, so it must hold integer text
/// or those calls throw. updataMoney sends a null Money as an empty string. The other fields are
/// plain get/set storage with no conversion or checks.
/// </summary>
public class userInfoData  {
    private string money;
    private string gold;
    private string zhanjian_name;
    private string bole;
    private string armor;
    private string speed;
    private string armorG;
    private string hert;
    private string speed_art;

    public string Money
    {
        get
        {
            return money;
        }

        set
        {
            money = value;
        }
    }

    public string Gold
    {
        get
        {
            return gold;
        }

        set
        {
            gold = value;
        }
    }

    public string Zhanjian_name
    {
        get
        {
            return zhanjian_name;
        }

        set
        {
            zhanjian_name = value;
        }
    }

    public string Bole
    {
        get
        {
            return bole;
        }

        set
        {
            bole = value;
        }
    }


    public string Armor
    {
        get
        {
            return armor;
        }

        set
        {
            armor = value;
        }
    }

    public string Speed
    {
        get
        {
            return speed;
        }

        set
        {
            speed = value;
        }
    }

    public string ArmorG
    {
        get
        {
            return armorG;
        }

        set
        {
            armorG = value;
        }
    }

    public string Hert
    {
        get
        {
            return hert;
        }

        set
        {
            hert = value;
        }
    }

    public string Speed_art
    {
        get
        {
            return speed_art;
        }

        set
        {
            speed_art = value;
        }
    }
}
