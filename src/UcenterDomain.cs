using System;
using System.Collections.Generic;
using UnityEngine;
using UniRx;
using UniRx.Triggers;

/// <summary>
/// The data field is a Dictionary of auto-property items. Neither is read by JsonUtility, so this
/// class needs Newtonsoft.Json.
/// </summary>
[System.Serializable]
public class UcenterDomain
{
            
    ///<summary>
    /// status
    ///</summary>
    public int code{get;set;}

    ///<summary>
    /// message
    ///</summary>
    public string message{get;set;}

    ///<summary>
    /// data
    ///</summary>
    public Dictionary<string,DomainItem> data{get;set;}


}

public class DomainItem
{
            
    ///<summary>
    /// id
    ///</summary>
    public int id{get;set;}

    ///<summary>
    /// name
    ///</summary>
    public string name{get;set;}

    ///<summary>
    /// description
    ///</summary>
    public string description{get;set;}

    ///<summary>
    /// created_at
    ///</summary>
    public string created_at{get;set;}

    ///<summary>
    /// updated_at
    ///</summary>
    public string updated_at{get;set;}


}
