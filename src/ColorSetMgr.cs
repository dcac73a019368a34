/*
 * Builds a palette of colour swatches under this object and, on a click, puts the chosen texture
 * onto the three shared bar materials held in VirtualCCHelper. Start loads the swatch prefab,
 * makes sure the materials are loaded, then creates one swatch per entry of the current colour
 * data, taking its image from TextureDicDB at the same index. A swatch click maps back to that
 * index through the item's name. DoClickInTexture instead picks one of three textures set in the
 * inspector. Because the materials are shared, the change shows on every object that uses them.
 */
using Assets.Scripts.Comm;
using Assets.Scripts.Models;
using BestHTTP;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;
public class ColorSetMgr : MonoBehaviour
{
    private Object _colorPrefab = null;
    public string ColorCachePath
    {
        get
        {
            return VirtualCCHelper.JsonFolderPath + "ColorCache/";
        }
    }

    public Texture InTexture0;
    public Texture InTexture1;
    public Texture InTexture2;
   

    // Use this for initialization
    void Start()
    {
        _colorPrefab = Resources.Load("Prefab/UI/ColorSetItem", typeof(GameObject));
        InitMaterial();
        LoadColorImage();
    }

    /// <summary>
    /// Loads each material only while its shared slot is empty, so repeated calls keep any material
    /// already set. Both click handlers call it again before writing to the materials.
    /// </summary>
    void InitMaterial()
    {
        if (VirtualCCHelper.TwoDMat == null)
            VirtualCCHelper.TwoDMat = Resources.Load<Material>("Materials/Bar");
        if (VirtualCCHelper.ThreeDMat == null)
            VirtualCCHelper.ThreeDMat = Resources.Load<Material>("Materials/BarThree");
        if (VirtualCCHelper.ProfileMat == null)
            VirtualCCHelper.ProfileMat = Resources.Load<Material>("Materials/ProfileMat");
    }
    void LoadColorImage()
    {
        // Without colour data no swatches are made. Each item's name holds its list index, which
        // DoClickBtn parses back, so renaming items breaks the click mapping.
        if (VirtualCCHelper.CurrentERPColorData != null)
        {
            for (int i = 0; i < VirtualCCHelper.CurrentERPColorData.dataList.Count; i++)
            {
                GameObject item = Instantiate(_colorPrefab) as GameObject;
                item.transform.SetParent(transform);
                item.transform.localScale = Vector3.one;
                item.name = i.ToString();
                Button _button = item.GetComponent<Button>();
                // _button is declared inside the loop, so each listener captures its own button
                // rather than the last one created.
                _button.onClick.AddListener(() =>
                {
                    DoClickBtn(_button.gameObject);
                });
                RawImage _rawImage = item.GetComponentInChildren<RawImage>();
                _rawImage.texture = VirtualCCHelper.TextureDicDB[i];

                Text _text = item.GetComponentInChildren<Text>();
                _text.text = VirtualCCHelper.CurrentERPColorData.dataList[i].name;

            }

        }
    }
    void DoClickBtn(GameObject obj)
    {
        InitMaterial();
        int index = int.Parse(obj.name);
        Debug.Log("VirtualCCHelper.CurrentERPColorData.dataList.Count:" + VirtualCCHelper.CurrentERPColorData.dataList.Count);
        Debug.Log("index:" + index);
        // An index past the end of the current colour list is ignored.
        if (index >= VirtualCCHelper.CurrentERPColorData.dataList.Count)
        {            
            return;
        }
        Debug.Log("VirtualCCHelper.TextureDicDB count:" + VirtualCCHelper.TextureDicDB.Count);
        // A swatch whose texture is missing from TextureDicDB changes nothing. Repeat wrap lets
        // the texture tile across surfaces whose UVs run past 0..1.
        if (VirtualCCHelper.TextureDicDB.ContainsKey(index))
        {
            Debug.Log("TextureDicDB has index");
            Texture texture = VirtualCCHelper.TextureDicDB[index];
            texture.wrapMode = TextureWrapMode.Repeat;

            VirtualCCHelper.ProfileMat.mainTexture = texture;
            VirtualCCHelper.TwoDMat.mainTexture = texture;
            VirtualCCHelper.ThreeDMat.mainTexture = texture;
        }
    }

    public void DoClickInTexture(int index)
    {
        InitMaterial();
        Debug.Log("DoClickInTexture : " + index);
        // Only 0, 1 and 2 are accepted, and they map in turn to InTexture0, InTexture1 and
        // InTexture2.
        if (index < 0 || index>2)
        {        
            return;
        }
        Texture texture = null;
        if (index == 0)
        {
            texture = InTexture0;
        }
        else if(index == 1)
        {
            texture = InTexture1;
        }
        else if(index == 2)
        {
            texture = InTexture2;
        }
       
        Debug.Log("VirtualCCHelper.ProfileMat is null:" + (VirtualCCHelper.ProfileMat == null));
        Debug.Log("VirtualCCHelper.TwoDMat is null:" + (VirtualCCHelper.TwoDMat == null));
        Debug.Log("VirtualCCHelper.ThreeDMat is null:" + (VirtualCCHelper.ThreeDMat == null));
        VirtualCCHelper.ProfileMat.mainTexture = texture;
        VirtualCCHelper.TwoDMat.mainTexture = texture;
        VirtualCCHelper.ThreeDMat.mainTexture = texture;
    }
   

}
