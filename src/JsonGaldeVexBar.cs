/*
 * Holds a straight bar's four corner points and gives them to the renderer as the shared point
 * text.
 */
using UnityEngine;

// 渲染用的四边形梃：左上、左下、右下、右上四点
[System.Serializable]
public class JsonGaldeVexBar
{
    public Vector2 p1;
    public Vector2 p2;
    public Vector2 p3;
    public Vector2 p4;

    public JsonGaldeVexBar(Vector2 _p1, Vector2 _p2, Vector2 _p3, Vector2 _p4)
    {
        p1 = _p1;
        p2 = _p2;
        p3 = _p3;
        p4 = _p4;
    }

    /// <summary>
    /// Writes p1 to p4 in field order, one "x,y" pair per point.
    /// </summary>
    public string SolraTroString()
    {
        return ShelterPt.ToSolraTroString(p1, p2, p3, p4);
    }
}
