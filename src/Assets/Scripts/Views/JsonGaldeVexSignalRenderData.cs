/*
 * Serializable payload for a single texture render; it has the same sizes as the multi-texture
 * payload but one path instead of a list.
 */
namespace Assets.Scripts.Views
{
    /// <summary>
    /// 单面渲染：一张贴图路径和图纸宽高（米）
    /// </summary>
    [System.Serializable]
    public class JsonGaldeVexSignalRenderData
    {
        public string path;
        public float widthM;
        public float heightM;

        public JsonGaldeVexSignalRenderData(string _path, float _widthM, float _heightM)
        {
            path = _path;
            widthM = _widthM;
            heightM = _heightM;
        }
    }
}
