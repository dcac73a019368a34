/*
 * Groups one order header with its drawings; neither field is initialized.
 */
using System.Collections.Generic;

// 发送到服务器的订单：订单头和各图纸
[System.Serializable]
public class CustomerOrderMapper
{
    public CustomerOrderData CustomerOrderData;
    public List<CustomerDesignData> CustomerDesignList;
}
