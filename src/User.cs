/*
 * Account record held in AuthenticateUser.User. JsonUtility maps fields by exact name, so
 * spellings such as andriod_password must stay as written. Most values, including times and flags
 * like if_login_factory, are strings.
 */
using System;
using UnityEngine;
using UniRx;
using UniRx.Triggers;

[System.Serializable]
public class User
{
    public string Agency;
    public int id;
    public string username;
    public string password;
    public string create_time;
    public string login_time;
    public string role;
    public string user_type;
    public string last_active;
    public string master;
    public string expire;
    public string visit;
    public string sex;
    public string photo;
    public string phone;
    public string cmCode;
    public string workid;
    public string andriod_password;
    public string customer_id;
    public string if_login_factory;
    public int ucenter_id;
    public int is_remark;
    public string ucenter_phone;
}
