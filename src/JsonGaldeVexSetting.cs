// 渲染设置，宽度单位MM
[System.Serializable]
public class JsonGaldeVexSetting
{
    /// <summary>
    /// Plain size settings that go into JsonGaldeVexVectorData.setting for the renderer. The
    /// constructor copies its five arguments, which come in the same order as the fields.
    /// </summary>
    public float leftAndRightMullionWidth;
    public float mullionWidth;
    public float totalHeight;
    public float leafWidth;
    public float totalWidth;

    public JsonGaldeVexSetting(float _leftAndRightMullionWidth, float _mullionWidth, float _totalHeight, float _leafWidth, float _totalWidth)
    {
        leftAndRightMullionWidth = _leftAndRightMullionWidth;
        mullionWidth = _mullionWidth;
        totalHeight = _totalHeight;
        leafWidth = _leafWidth;
        totalWidth = _totalWidth;
    }
}
