/*
 * Serializable render payload for several textures; the constructor keeps the caller's list
 * reference, so later edits to that list show up here too.
 */
using System.Collections.Generic;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// 双面渲染：上传的全部贴图路径和图纸宽高（米）
    /// </summary>
    [System.Serializable]
    public class JsonGaldeVexRenderData
    {
        public List<string> pathList;
        public float widthM;
        public float heightM;

        public JsonGaldeVexRenderData(List<string> _pathList, float _widthM, float _heightM)
        {
            pathList = _pathList;
            widthM = _widthM;
            heightM = _heightM;
        }
    }
}
