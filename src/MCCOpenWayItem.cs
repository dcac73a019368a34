// 固定扇开法图片，shanShu为扇数
[System.Serializable]
public class MCCOpenWayItem
{
    /// <summary>
    /// Plain serializable pair of texts, Name and shanShu, with no constructor or logic.
    /// </summary>
    public string Name;
    public string shanShu;
}
