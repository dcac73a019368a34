// 创建数据结构
public class TreeViewData{
  /// <summary>
  /// Public fields only, with no logic; unset values stay zero or null.
  /// </summary>
  public  string Name;
  public int    ParentID;
  public int    ccID;
  public int childNodeCount;
}
