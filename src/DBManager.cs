using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

/// <summary>
/// The client's own store, kept across runs: here the access terms, in PlayerPrefs.
/// </summary>
public class DBManager : SingleInstance<DBManager>
{
    /// <summary>
    /// The terms' row: update date, terms text, privacy text.
    /// </summary>
    public void setAccessTerm(string a, string b, string c)
    {
        JSONArray row = new JSONArray();
        row.Add(a);
        row.Add(b);
        row.Add(c);
        PlayerPrefs.SetString("AccessTerm", row.ToString());
    }

    /// <summary>
    /// The stored row, or null.
    /// </summary>
    public JSONNode getAccessTerm()
    {
        string row = PlayerPrefs.GetString("AccessTerm", string.Empty);
        return string.IsNullOrEmpty(row) ? null : JSON.Parse(row);
    }
}
