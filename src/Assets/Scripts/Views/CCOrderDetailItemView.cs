using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Comm;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// One design row of the send-order list: product, count and note, reported through its events.
    /// </summary>
    public class CCOrderDetailItemView : MonoBehaviour
    {
        public GameObject SpriteObject;
        public GameObject nameText;
        public GameObject productText;
        public GameObject countInputField;
        public GameObject otherInfoInputField;

        public event Action<ProductInfoKS> onProductInfoKSChanged;
        public event Action<int> onCountChanged;
        public event Action<string> onOtherInfoChanged;
        private string mapPath;

        void Awake()
        {
            countInputField.GetComponent<InputField>().onEndEdit.AddListener(onCountEndEdit);
            otherInfoInputField.GetComponent<InputField>().onEndEdit.AddListener(value =>
            {
                if (onOtherInfoChanged != null)
                {
                    onOtherInfoChanged(value);
                }
            });
        }

        public void initItem(MCCMapInfo mapInfo)
        {
            nameText.GetComponent<Text>().text = string.IsNullOrEmpty(mapInfo.location) ? mapInfo.MapName : mapInfo.location;
            mapPath = VirtualCCHelper.JsonFolderPath + string.Format("{0}/{1}", VirtualCCHelper.currentProjectCategory.getSubDirName(), mapInfo.MapName);
            AsyncLoadImage.Instance.LoadRawImage(SpriteObject.GetComponent<RawImage>(), mapPath + ".png");
            productText.GetComponent<Text>().text = string.Empty;
            countInputField.GetComponent<InputField>().text = "1";
            otherInfoInputField.GetComponent<InputField>().text = string.Empty;
        }

        /// <summary>
        /// The product list entry at index is the design's product (the row's product list): a copy of it,
        /// with the design's own width and height (its WHData, where it has one) as 总宽 and 总高.
        /// </summary>
        public void onProductSelected(int index)
        {
            ProductInfoKS productInfoKS = VirtualCCHelper.GetProductInfo(VirtualCCHelper.ProductInfoData.ProductInfoList[index].Id);
            // A design saved with no WHData (SaveToLocal off) keeps the product's catalogue 总宽 and 总高.
            if (File.Exists(mapPath + "WHData"))
            {
                DrawPictureParameter drawPara = JsonUtility.FromJson<DrawPictureParameter>(File.ReadAllText(mapPath + "WHData"));
                foreach (ProductOrderFormat format in productInfoKS.OrderFormats)
                {
                    if (format.label.CompareTo("总宽") == 0)
                    {
                        format.value = drawPara.totalWidthMM.ToString();
                    }
                    else if (format.label.CompareTo("总高") == 0)
                    {
                        format.value = drawPara.totalHeightMM.ToString();
                    }
                }
            }
            productText.GetComponent<Text>().text = productInfoKS.Name;
            if (onProductInfoKSChanged != null)
            {
                onProductInfoKSChanged(productInfoKS);
            }
        }

        private void onCountEndEdit(string value)
        {
            int count;
            if (int.TryParse(value, out count) && count > 0 && onCountChanged != null)
            {
                onCountChanged(count);
            }
        }
    }
}
