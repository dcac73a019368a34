/*
 * Serializable frame shapes. JsonSunRoomData pairs a type name with an already serialized JSON
 * string. Each frame class extends JSRFrameBase, which carries only a GUID string, and adds its
 * own dimension fields. The typeName tells a reader which frame class to parse jsonData into.
 */
using UnityEngine;

[System.Serializable]
public class JsonSunRoomData
{
    [SerializeField]
    public string typeName;
    /// <summary>
    /// Holds JSON text, so a wrapped frame ends up serialized twice, as a string inside the outer
    /// JSON.
    /// </summary>
    [SerializeField]
    public string jsonData;

    public JsonSunRoomData(string _typeName, string _jsonData)
    {
        typeName = _typeName;
        jsonData = _jsonData;
    }
}

[System.Serializable]
public class JSRFrameBase
{
    [SerializeField]
    public string guidString;
}

[System.Serializable]
public class JSRFrameNormal : JSRFrameBase
{
    [SerializeField]
    public float width;
    [SerializeField]
    public float height;
    public JSRFrameNormal(string _guidString,float _width, float _height)
    {
        guidString = _guidString;
        width = _width;
        height = _height;
    }
}

[System.Serializable]
public class JSRFrameTF : JSRFrameBase
{
    [SerializeField]
    public float width;
    [SerializeField]
    public float height;
    /// <summary>
    /// A second width stored next to the overall width. Its meaning depends on the code that reads
    /// it.
    /// </summary>
    [SerializeField]
    public float width1;
    public JSRFrameTF(string _guidString, float _width, float _height, float _width1)
    {
        guidString = _guidString;
        width = _width;
        height = _height;
        width1 = _width1;
    }

}

[System.Serializable]
public class JSRFrameTR : JSRFrameBase
{
    [SerializeField]
    public float width;
    [SerializeField]
    public float height;
    /// <summary>
    /// JsonUtility matches fields by name, so renaming triagnelHeight stops existing JSON from
    /// filling it.
    /// </summary>
    [SerializeField]
    public float triagnelHeight;
    public JSRFrameTR(string _guidString, float _width, float _height, float _triagnelHeight)
    {
        guidString = _guidString;
        width = _width;
        height = _height;
        triagnelHeight = _triagnelHeight;
    }

}

[System.Serializable]
public class JSRFrameBEW : JSRFrameBase
{
    [SerializeField]
    public float width;
    /// <summary>
    /// Separate left and right heights let the two sides of the frame differ.
    /// </summary>
    [SerializeField]
    public float leftHeight;
    [SerializeField]
    public float rightHeight;
    public JSRFrameBEW(string _guidString, float _width, float _leftHeight, float _rightHeight)
    {
        guidString = _guidString;
        width = _width;
        leftHeight = _leftHeight;
        rightHeight = _rightHeight;
    }

}
