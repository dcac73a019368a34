/// <summary>
/// Provides one lazily created shared instance; the class declares no other members.
/// </summary>
public class ProfileData
{
    public static ProfileData instance;
    public static ProfileData GetInstance()
    {
        if (instance == null)
        {
            instance = new ProfileData();
        }
        return instance;
    }
}
