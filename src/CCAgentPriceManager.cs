/*
 * Response envelope whose data is a list of script_money_enduser price rows. Price, quantity and
 * discount arrive as strings and need parsing before arithmetic.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using Assets.Scripts.Comm;
using UniRx;
using UniRx.Triggers;

[System.Serializable]
public class CCAgentPriceResponse
{
    [SerializeField]
    public string code;
    [SerializeField]
    public string message;
    [SerializeField]
    public List<script_money_enduser> data;
}

[System.Serializable]
public class script_money_enduser
{
    public int id;
    public int script_id;
    public int customer_id;

    public string name;
    public string price;
    public string quantity;
    public string discount;
    public string unit;
    public string enable_condition;
    public int priority;
    public string note;
    public int calc_method;
}
