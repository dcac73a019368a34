// 本地客户
[System.Serializable]
public class UserInfo
{
    /// <summary>
    /// Plain serializable customer entry with id, name, phone and address, and no logic.
    /// </summary>
    public int Id;
    public string Name;
    public string TelePhone;
    public string Address;
}
