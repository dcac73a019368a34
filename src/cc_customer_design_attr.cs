// 图纸的一个下单参数
[System.Serializable]
public class cc_customer_design_attr
{
    /// <summary>
    /// Plain serializable attribute with an id and name, label and value texts, and no logic.
    /// </summary>
    public int Id;
    public string name;
    public string label;
    public string value;
}
