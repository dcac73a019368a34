// 图纸的产品和总宽高，保存为WHData
[System.Serializable]
public class DrawPictureParameter
{
    public int produceID;
    /// <summary>
    /// Overall drawing size in millimetres, stored as floats rather than ints.
    /// </summary>
    public float totalWidthMM;
    public float totalHeightMM;
}
