using System;
using UnityEngine;
using Assets.Scripts.Comm;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// One design row of the send-order list: product, count and note, reported through its events.
    /// </summary>
    public class CCOrderDetailItemView : MonoBehaviour
    {
        public event Action<ProductInfoKS> onProductInfoKSChanged;
        public event Action<int> onCountChanged;
        public event Action<string> onOtherInfoChanged;

        public void initItem(MCCMapInfo mapInfo)
        {
            throw new NotImplementedException();
        }
    }
}
