// 服务器设计库的目录，parent_id为0的是根目录
[System.Serializable]
public class DesignCatelogDataForMob
{
    /// <summary>
    /// Child entries in the same list match this value in their parent_id.
    /// </summary>
    public int id;
    public string name;
    public int parent_id;
}
