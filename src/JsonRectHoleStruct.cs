/*
 * One rectangular hole in a JsonGlass, placed by an attach point number plus an offset, with its
 * size in millimetres.
 */
using UnityEngine;

// 玻璃上的矩形孔
[System.Serializable]
public class JsonRectHoleStruct
{
    public int attachPt;
    public Vector2 offsetMM;
    public float widthMM;
    public float heightMM;

    public JsonRectHoleStruct(int _attachPt, Vector2 _offsetMM, float _widthMM, float _heightMM)
    {
        attachPt = _attachPt;
        offsetMM = _offsetMM;
        widthMM = _widthMM;
        heightMM = _heightMM;
    }
}
