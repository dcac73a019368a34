/*
 * Plain serializable record of one drawing in an order; every field is public and nothing is
 * validated or defaulted, so lists and strings may be null.
 */
using System.Collections.Generic;

// 订单中的一个图纸，JsonContent为CCData，ContentImage为预览图
[System.Serializable]
public class CustomerDesignData
{
    public int id;
    public string guid;
    public string name;
    public int script_id;
    public int count;
    public double width;
    public double height;
    public string location;
    public string note;
    public string thumb_url;
    public string JsonContent;
    public byte[] ContentImage;
    public List<cc_customer_design_attr> DesignAttrList;
}
