/*
 * Serializable project with contact fields and its drawings, plus the rule that names the folder
 * where its drawings are kept.
 */
using System.Collections.Generic;
using System.Linq;

// 项目（客户），图纸保存在以getSubDirName命名的子目录中
[System.Serializable]
public class MCCProjectCategoryInfo
{
    public int Id;
    public string Name;
    public string Telephone;
    public string Address;
    public string otherInfo;
    public string dateTime;
    public List<MCCMapInfo> productList;

    public MCCProjectCategoryInfo()
    {
        productList = new List<MCCMapInfo>();
    }

    // 子目录名由Id和创建时间的数字组成，两者都随项目保存，所以名称不变；
    // 删除后再建的项目即使Id相同，创建时间也不同
    public string getSubDirName()
    {
        // Keeps only the letters and digits of dateTime. For example, Id 7 with dateTime
        // "12:30:45" gives "7_123045", and a null dateTime gives "7_".
        string stamp = new string((dateTime ?? string.Empty).Where(char.IsLetterOrDigit).ToArray());
        return Id + "_" + stamp;
    }
}
