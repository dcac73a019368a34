/*
 * Serializable circle hole with attachPt, offsetMM and radiusMM, all set once by the constructor.
 */
using UnityEngine;

// 玻璃上的圆孔
[System.Serializable]
public class JsonCircleHoleStruct
{
    public int attachPt;
    public Vector2 offsetMM;
    public float radiusMM;

    public JsonCircleHoleStruct(int _attachPt, Vector2 _offsetMM, float _radiusMM)
    {
        attachPt = _attachPt;
        offsetMM = _offsetMM;
        radiusMM = _radiusMM;
    }
}
