/*
 * Serializable glass pane between two corner points, together with the rectangular and round holes
 * cut into it.
 */
using System.Collections.Generic;
using UnityEngine;

// 玻璃及其上的孔，坐标单位MM
[System.Serializable]
public class JsonGlass
{
    public Vector2 p1;
    public Vector2 p2;
    public List<JsonRectHoleStruct> rectHoles;
    public List<JsonCircleHoleStruct> circleHoles;

    public JsonGlass(Vector2 _p1, Vector2 _p2, List<JsonRectHoleStruct> _rectHoles, List<JsonCircleHoleStruct> _circleHoles)
    {
        p1 = _p1;
        p2 = _p2;
        // Both hole lists are kept as the references passed in, so a null argument leaves its
        // field null.
        rectHoles = _rectHoles;
        circleHoles = _circleHoles;
    }
}
