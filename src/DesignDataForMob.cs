// 服务器设计库中的一个设计
[System.Serializable]
public class DesignDataForMob
{
    public int id;
    public string name;
    /// <summary>
    /// Id of the catalogue entry that holds this design.
    /// </summary>
    public int catelog_id;
    public string thumb_url;
}
