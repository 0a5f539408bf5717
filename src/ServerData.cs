/*
 * Loads the server switches once, in the static constructor, and answers typed lookups that fall
 * back to the caller's default. A missing asset or a missing "params" object leaves serverParams
 * null, so every lookup returns its default. initAddPages stays null unless the file has that
 * array, so callers must allow for null.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;

// The server's switches, read from Resources/ServerData.json ({"params": {"key": value, ...},
// "initAddPages": [...]}); a key it lacks reads the caller's default.
public static class ServerData
{
    public static List<string> initAddPages;
    static JsonData serverParams;

    static ServerData()
    {
        TextAsset text = Resources.Load("ServerData") as TextAsset;
        // With no asset, both fields keep their null values.
        if (text == null)
            return;
        JsonData data = JsonMapper.ToObject(text.text);
        if (data.ContainsKey("params"))
            serverParams = data["params"];
        if (data.ContainsKey("initAddPages"))
        {
            initAddPages = new List<string>();
            foreach (JsonData page in data["initAddPages"])
                initAddPages.Add(page.ToString());
        }
    }

    static string GetParam(string key)
    {
        if (serverParams == null || !serverParams.ContainsKey(key))
            return null;
        return serverParams[key].ToString();
    }

    public static int GetIntParam(string key, int defaultValue)
    {
        string value = GetParam(key);
        // A value that is present but not numeric throws FormatException from int.Parse rather
        // than falling back to the default.
        return value == null ? defaultValue : int.Parse(value);
    }

    public static string GetStringParam(string key, string defaultValue)
    {
        // Only a missing key yields the default; a value present in the file, even an empty one,
        // is returned as it is.
        return GetParam(key) ?? defaultValue;
    }
}
