/*
 * Serializable envelope set by its constructor; the payload stays a string, so serializing the
 * envelope nests already encoded JSON as text.
 */
namespace Assets.Scripts.Views
{
    /// <summary>
    /// 交给渲染程序的数据：typeName为数据类名，jsonData为其Json
    /// </summary>
    [System.Serializable]
    public class JsonGaldeVexData
    {
        public string typeName;
        public string jsonData;

        public JsonGaldeVexData(string _typeName, string _jsonData)
        {
            typeName = _typeName;
            jsonData = _jsonData;
        }
    }
}
