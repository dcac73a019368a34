namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 统计用的场景名称
    /// </summary>
    public enum CCSceneEnum
    {
        LoginScene,
        DrawScene
    }
}
