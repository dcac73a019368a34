/*
 * Classes shaped for Newtonsoft.Json deserialization of parametric model data. Root holds the
 * paramModel list. Each item carries a name, position, rotation, size, parameter lists and nested
 * subModels, and KJLFrameParamData groups items by part kind.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
// https://app.quicktype.io/#l=cs&r=json2csharp
// c#工具：https://quicktype.io/csharp/
public class Root
{
    /// <summary>
    /// Only this property names its JSON key explicitly; the others map by their own names.
    /// </summary>
    [JsonProperty("paramModel")]
    public List<ParamModelItem> ParamModel { get; set; }
}

public class ParamModelItem
{
	public string modelName {get;set;}
    public ParamVector3 absposition { get; set; }
    public ParamVector3 absRotation { get; set; }
    public ParamVector3 size { get; set; }
 	public List<ParametersItem> parameters { get; set; }
    public List<ParametersItem> ignoreParameters { get; set; }
	
	/// <summary>
	/// Nested items of the same type, so one model forms a tree of parts.
	/// </summary>
	public List<ParamModelItem> subModels {get;set;}
}
public class KJLFrameParamData
{
	public List<ParamModelItem> frameData {get;set;}
	public List<ParamModelItem> mullionData {get;set;}
    public List<ParamModelItem> glassData { get; set; }
	public List<ParamModelItem> flyscreenData {get;set;}
    public List<ParamModelItem> glassleafData { get; set; }
    public List<ParamModelItem> screenleafData { get; set; }

}
public class ParamVector3
{
	public double x {get;set;}
	public double y {get;set;}
	public double z {get;set;}

    /// <summary>
    /// Component-wise difference, e.g. (5,2,1) - (1,1,1) gives (4,1,0); a null operand throws.
    /// </summary>
    public static ParamVector3 operator -(ParamVector3 p1, ParamVector3 p2)
    {
        ParamVector3 res = new ParamVector3();
        res.x = p1.x - p2.x;
        res.y = p1.y - p2.y;
        res.z = p1.z - p2.z;
        return res;
    }
}

public class ParametersItem
{
	public string name {get;set;}
	public string value {get;set;}
	public string simpleName {get;set;}
	public string displayName {get;set;}
    public List<optionValueItem> optionValues { get; set; }
}

public class optionValueItem
{
    public string name { get; set; }
    public string value { get; set; }
    public string ignore { get; set; }
}
