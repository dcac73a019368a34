/*
 * Serializable product with an id, a name and its order fields; the field list starts empty.
 */
using System.Collections.Generic;

// 产品及其下单参数
[System.Serializable]
public class ProductInfoKS
{
    public int Id;
    public string Name;
    public List<ProductOrderFormat> OrderFormats;

    public ProductInfoKS()
    {
        OrderFormats = new List<ProductOrderFormat>();
    }
}
