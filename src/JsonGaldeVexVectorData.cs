/*
 * Bundles everything sent to the renderer: the setting, the outline text from ShelterPt, and one
 * text entry per bar, arc bar, screen, lock and hinge.
 */
using System.Collections.Generic;

// 交给渲染程序的矢量数据，各图形以SolraTroString文本保存
[System.Serializable]
public class JsonGaldeVexVectorData
{
    public JsonGaldeVexSetting setting;
    public string shelter;
    public List<string> barArea;
    public List<string> arcBarArea;
    public List<string> screenArea;
    public List<string> lockArea;
    public List<string> hingeArea;

    /// <summary>
    /// Every list starts empty so callers can Add at once, while setting and shelter stay null
    /// until they are assigned.
    /// </summary>
    public JsonGaldeVexVectorData()
    {
        barArea = new List<string>();
        arcBarArea = new List<string>();
        screenArea = new List<string>();
        lockArea = new List<string>();
        hingeArea = new List<string>();
    }
}
