// CCData中的一个框体：typeName为框体类型名，jsonData为该框体的Json
[System.Serializable]
public class JsonFrameStruct
{
    public string typeName;
    /// <summary>
    /// Holds already serialized text, so it is nested as a string, not as an object.
    /// </summary>
    public string jsonData;

    public JsonFrameStruct(string _typeName, string _jsonData)
    {
        typeName = _typeName;
        jsonData = _jsonData;
    }
}
