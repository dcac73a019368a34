using System;
using UnityEngine;
using UniRx;
using UniRx.Triggers;

/// <summary>
/// These are auto-properties, so JsonUtility leaves them empty. Newtonsoft.Json can fill them.
/// </summary>
[System.Serializable]
 public class UcenterUser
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
    public Data data{get;set;}


}
