// 产品的一个下单参数，如"总宽"、"樘数"
[System.Serializable]
public class ProductOrderFormat
{
    /// <summary>
    /// Plain serializable order field of a product: id, name, label and value text, with no logic.
    /// </summary>
    public int id;
    public string name;
    public string label;
    public string value;
}
