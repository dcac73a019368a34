using System;
using UnityEngine;
using UniRx;
using UniRx.Triggers;

/// <summary>
/// These are auto-properties, which JsonUtility ignores. They are filled only by a serializer that
/// reads properties, such as Newtonsoft.Json.
/// </summary>
[System.Serializable]
public class Data
{
    ///<summary>
    /// access_token
    ///</summary>
    public string access_token{get;set;}

    ///<summary>
    /// token_type
    ///</summary>
    public string token_type{get;set;}

    ///<summary>
    /// expires_in
    ///</summary>
    public int expires_in{get;set;}

    ///<summary>
    /// refresh_token
    ///</summary>
    public string refresh_token{get;set;}


    public Data(){}

}
