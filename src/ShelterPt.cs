/*
 * Outline points for the renderer, plus the static formatter that every shape class uses to turn
 * points into text.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

// 交给渲染程序的外轮廓点；SolraTroString是所有图形共用的文本格式："x,y;x,y;..."
[System.Serializable]
public class ShelterPt
{
    public List<Vector2> ptList;

    public ShelterPt()
    {
        ptList = new List<Vector2>();
    }

    public string SolraTroString()
    {
        return ToSolraTroString(ptList.ToArray());
    }

    public static string ToSolraTroString(params Vector2[] pts)
    {
        // InvariantCulture keeps the decimal point as '.', so commas only separate x from y. For
        // example, (1.5,2) and (3,0) give "1.5,2;3,0", and no points give an empty string.
        return string.Join(";", pts.Select(pt => pt.x.ToString(CultureInfo.InvariantCulture) + "," + pt.y.ToString(CultureInfo.InvariantCulture)).ToArray());
    }
}
