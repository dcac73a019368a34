/*
 * Local record of a main order, built from the customer data held by a CustomerOrderMapper.
 */
using System.Collections.Generic;

// 本地整单：发送成功后由服务器返回的主订单号和子订单列表
[System.Serializable]
public class MCCMainOrderItem
{
    public string guid;
    public string orderID;
    public string customer_name;
    public string customer_phone;
    public string customer_addr;
    public string create_time;
    public List<RtnJsonItem> CustomerDesignGuidList;

    public MCCMainOrderItem(CustomerOrderMapper customerOrderMapper)
    {
        // A null mapper or a null CustomerOrderData makes the constructor throw here.
        CustomerOrderData data = customerOrderMapper.CustomerOrderData;
        guid = data.guid;
        customer_name = data.customer_name;
        customer_phone = data.customer_phone;
        customer_addr = data.customer_addr;
        // 时间以文本保存，JsonUtility不写DateTime
        create_time = data.create_time.ToString();
        // The constructor never sets orderID, so it stays null, and this list starts empty; both
        // are left for callers to fill.
        CustomerDesignGuidList = new List<RtnJsonItem>();
    }
}
