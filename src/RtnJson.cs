/*
 * Return payload with key-value lists for customer order GUIDs and customer GUIDs, plus an info
 * string. The constructor starts both lists empty and rtnInfo as an empty string, so a fresh
 * object serializes with no null fields.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Assets.Scripts.Comm;

[System.Serializable]
public class RtnJson
{
    [SerializeField]
    public List<RtnJsonItem> custorderGuid;
    [SerializeField]
    public List<RtnJsonItem> custGuid;
    [SerializeField]
    public string rtnInfo;
    public RtnJson()
    {
        custorderGuid = new List<RtnJsonItem>();
        custGuid = new List<RtnJsonItem>();
        rtnInfo = string.Empty;
    }
}
[System.Serializable]
public class RtnJsonItem
{
    [SerializeField]
    public string key;
    [SerializeField]
    public string value;
    public RtnJsonItem(string _key, string _value)
    {
        key = _key;
        value = _value;
    }
}
