using System;
using System.Collections.Generic;
using Assets.Scripts.Comm;
using strange.extensions.mediation.impl;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Price view of the designs chosen for an order, with the agent price from the server.
    /// </summary>
    public class CCOrderPriceView : View
    {
        public List<MCCMapInfo> selectedMapInfos;
        public List<CustomerDesignData> customerDesignList;
        public List<ProductInfoKS> productInfoKSList;

        public void FillUserInfo()
        {
            throw new NotImplementedException();
        }
    }
}
