// 转角缺角框的一个矩形缺角，position为角的编号
[System.Serializable]
public class JsonUnfilledCornerStruct
{
    /// <summary>
    /// One entry in JsonFrameUC.UnfilledCorners: a corner number and the notch's width and height
    /// in millimetres, stored as given.
    /// </summary>
    public int position;
    public float widthMM;
    public float heightMM;

    public JsonUnfilledCornerStruct(int _position, float _widthMM, float _heightMM)
    {
        position = _position;
        widthMM = _widthMM;
        heightMM = _heightMM;
    }
}
