using Combu;

/// <summary>
/// The game's Combu user: its save data live in customData, where callers read them back
/// (customData["saveNumber"], customData["purchaseData"] ...) after a log-in.
/// </summary>
public class CFSUser : User
{
    /// <summary>The species records (PlayerPrefs "Species Records").</summary>
    public string personalRecords
    {
        get { return Text("personalRecords"); }
        set { customData["personalRecords"] = value; }
    }

    /// <summary>The store's purchase data (PlayerPrefs "data").</summary>
    public string purchaseData
    {
        get { return Text("purchaseData"); }
        set { customData["purchaseData"] = value; }
    }

    /// <summary>Counts the uploads of the purchase data.</summary>
    public int saveNumber
    {
        get { return Number("saveNumber"); }
        set { customData["saveNumber"] = value; }
    }

    /// <summary>Counts the uploads of the species records.</summary>
    public int recordSaveNumber
    {
        get { return Number("recordSaveNumber"); }
        set { customData["recordSaveNumber"] = value; }
    }

    public string character
    {
        get { return Text("character"); }
        set { customData["character"] = value; }
    }

    string Text(string key)
    {
        return customData[key] == null ? string.Empty : customData[key].ToString();
    }

    int Number(string key)
    {
        return customData[key] == null ? 0 : int.Parse(customData[key].ToString());
    }
}
