using UnityEngine;
using SimpleJSON;

/// <summary>
/// The game's text in the player's language, from the table Strings/<language>.json (English when the
/// language has no table). Destroy drops the table, so the next use loads the language chosen since.
/// </summary>
public class StringManager : SingleInstance<StringManager>
{
    JSONNode Table;

    public StringManager()
    {
        string language = SingleInstance<GameManager>.Instance.GameLanguage;
        TextAsset text = Resources.Load<TextAsset>("Strings/" + (string.IsNullOrEmpty(language) ? "en" : language)) ?? Resources.Load<TextAsset>("Strings/en");
        Table = JSON.Parse(text.text);
    }

    public string getString(string key)
    {
        return Find("String", key);
    }

    /// <summary>
    /// Text that belongs to the build (its store and device messages).
    /// </summary>
    public string getBuildString(string key)
    {
        return Find("Build", key);
    }

    /// <summary>
    /// The name of an equipment option, keyed by its number.
    /// </summary>
    public string getEtcOptionString(string key)
    {
        return Find("EtcOption", key);
    }

    // A key with no text gives the key itself, so a missing entry shows where it is used.
    string Find(string table, string key)
    {
        JSONNode node = Table[table][key];
        return node == null ? key : node.Value;
    }
}
