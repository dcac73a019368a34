/*
 * Company profile held in AuthenticateUser.Company. Every field is text except id, the int
 * coefficient and the double insurance_account. JsonUtility matches these names to JSON keys
 * exactly.
 */
using System;
using UnityEngine;
using UniRx;
using UniRx.Triggers;
[System.Serializable]
public class Company
{
    public int id;
    public string name;
    public string info;
    public string tel;
    public string fax;
    public string email;
    public string address;
    public string account;
    public string logo;
    public string zip_code;
    public string msn;
    public string qq;
    public string hotline;
    public string phone;
    public string linkman;
    public string theme_id;
    public string province;
    public string lot;
    public string background;
    public string web;
    public int coefficient;
    public string galdevex_name;
    public string galdevex_password;
    public string galdevex_key;
    public double insurance_account;
}
