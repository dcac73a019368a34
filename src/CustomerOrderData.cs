/*
 * Plain serializable order header; every field is public, with no defaults or checks.
 */
using System;

// 订单头：客户信息
[Serializable]
public class CustomerOrderData
{
    public int id;
    public string guid;
    public int agency_id;
    public string customer_name;
    public string customer_phone;
    public string customer_addr;
    public string handler;
    public DateTime create_time;
}
