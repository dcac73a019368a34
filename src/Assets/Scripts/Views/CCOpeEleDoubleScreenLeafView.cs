namespace Assets.Scripts.Views
{
    /// <summary>
    /// Tool button of the double screen leaf: the double glass leaf tool armed with Create_DoubleScreenLeaf
    /// by the scene.
    /// </summary>
    public class CCOpeEleDoubleScreenLeafView : CCOpeEleDoubleGlassLeafView
    {
    }
}
