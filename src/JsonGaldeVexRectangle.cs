/*
 * Holds a rectangle's four corner points and passes them to the renderer as the shared point text.
 */
using UnityEngine;

// 渲染用的矩形（锁、合页）四个角点
[System.Serializable]
public class JsonGaldeVexRectangle
{
    public Vector2 p1;
    public Vector2 p2;
    public Vector2 p3;
    public Vector2 p4;

    public JsonGaldeVexRectangle(Vector2 _p1, Vector2 _p2, Vector2 _p3, Vector2 _p4)
    {
        p1 = _p1;
        p2 = _p2;
        p3 = _p3;
        p4 = _p4;
    }

    /// <summary>
    /// Writes p1 to p4 in field order, for example "0,0;0,10;5,10;5,0".
    /// </summary>
    public string SolraTroString()
    {
        return ShelterPt.ToSolraTroString(p1, p2, p3, p4);
    }
}
