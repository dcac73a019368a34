/*
 * Plain serializable record of one drawing's local order: map id, name, status, time text,
 * customer data, guid and order ID.
 */
using Assets.Scripts.Comm;

// 一个图纸的本地订单，按OrderName与图纸名对应
[System.Serializable]
public class MCCOrderInfo
{
    public int mapId;
    public string OrderName;
    public CCOrderStatus OrderStatus;
    public string OrderTime;
    public CustomerOrderData customerOrderData;
    public string guid;
    public string CCOrderID;
}
