/*
 * Serializable product category with an id, a parent id, a name and its drawings, whose list
 * starts empty.
 */
using System.Collections.Generic;

// 商品分类（图库）
[System.Serializable]
public class MCCProductCategoryInfo
{
    public int Id;
    public int ParentId;
    public string Name;
    public List<MCCMapInfo> productList;

    public MCCProductCategoryInfo()
    {
        productList = new List<MCCMapInfo>();
    }
}
