/*
 * Names the scenes in order, so each member's value lines up with a build index.
 */
namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 场景的Build序号
    /// </summary>
    public enum GameScenes
    {
        Login,
        Main,
        FightCCEngine
    }
}
