/*
 * Shows the customer of the current project category and one row per chosen design, then adds
 * agent prices to the rows as server answers arrive. FillUserInfo clears old rows and cached
 * prices, then builds rows from three lists read with the same index. For each row whose product
 * has a positive Id it starts an HTTP request; each answer is parsed with JsonUtility, stored in
 * agentPrices under the row index and appended to that row's text. The HTTP client is obtained in
 * Awake, so FillUserInfo must run after it.
 */
using System.Collections.Generic;
using Assets.Scripts.Comm;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;
using Warensoft.Unity.Communication.Client;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Price view of the designs chosen for an order, with the agent price from the server.
    /// </summary>
    public class CCOrderPriceView : View
    {
        /// <summary>
        /// Read by the same index as customerDesignList, so it must be at least as long as that
        /// list.
        /// </summary>
        public List<MCCMapInfo> selectedMapInfos;
        public List<CustomerDesignData> customerDesignList;
        /// <summary>
        /// Also indexed in step with customerDesignList; an entry with Id 0 or less gets no price
        /// request.
        /// </summary>
        public List<ProductInfoKS> productInfoKSList;

        public GameObject CustomNameObject;
        public GameObject TelephoneObject;
        public GameObject AddressObject;
        public GameObject TargetGroup;

        /// <summary>
        /// The agent prices of each row's product, as the server answered them.
        /// </summary>
        public Dictionary<int, List<script_money_enduser>> agentPrices = new Dictionary<int, List<script_money_enduser>>();

        private Object _itemPrefab;
        private HttpClient httpClient;

        protected override void Awake()
        {
            _itemPrefab = Resources.Load("Prefab/UI/OrderPriceItem", typeof(GameObject));
            // One client, created in Awake, serves every price request this view makes.
            httpClient = UnityCommunicationManager.CreateInstance().GetHttpClient();
            base.Awake();
        }

        /// <summary>
        /// Fills the customer and one row a design; a row whose product is chosen asks the server
        /// for that product's agent price.
        /// </summary>
        public void FillUserInfo()
        {
            // currentProjectCategory must be set before this runs; its name, telephone and address
            // fill the header fields.
            MCCProjectCategoryInfo target = VirtualCCHelper.currentProjectCategory;
            CustomNameObject.GetComponent<Text>().text = target.Name;
            TelephoneObject.GetComponent<Text>().text = target.Telephone;
            AddressObject.GetComponent<Text>().text = target.Address;

            // Old rows are removed from the last child down before new ones are built.
            for (int i = TargetGroup.transform.childCount - 1; i >= 0; i--)
            {
                Destroy(TargetGroup.transform.GetChild(i).gameObject);
            }
            // Cleared with the rows so prices stored by an earlier fill are not kept.
            agentPrices.Clear();
            for (int i = 0; i < customerDesignList.Count; i++)
            {
                CustomerDesignData design = customerDesignList[i];
                GameObject go = Instantiate(_itemPrefab) as GameObject;
                go.name = "Item-" + i;
                go.transform.SetParent(TargetGroup.transform);
                go.transform.localScale = Vector3.one;
                Text text = go.GetComponentInChildren<Text>();
                // Example: map name, design name and a count of 2 give a row of the form "map
                // design x2".
                text.text = string.Format("{0} {1} x{2}", selectedMapInfos[i].MapName, design.name, design.count);

                ProductInfoKS productInfoKS = productInfoKSList[i];
                if (productInfoKS.Id > 0)
                {
                    // The loop variable is copied so each callback stores its answer under its own
                    // row, not the value i has when the answer arrives.
                    int row = i;
                    // The format string receives the product Id as its first argument and
                    // VirtualCCHelper.AgencyId as its second.
                    string url = string.Format(VirtualCCHelper.GetAgentPriceURL, productInfoKS.Id, VirtualCCHelper.AgencyId);
                    httpClient.BeginGetHttpContent(url, result =>
                    {
                        CCAgentPriceResponse response = JsonUtility.FromJson<CCAgentPriceResponse>(result);
                        // An answer that does not parse into a response with data leaves the row
                        // without a price and agentPrices without that row.
                        if (response == null || response.data == null)
                        {
                            return;
                        }
                        agentPrices[row] = response.data;
                        foreach (script_money_enduser price in response.data)
                        {
                            // Each price appends " price/unit xdiscount"; for example price 120,
                            // unit m and discount 0.8 append " 120/m x0.8".
                            text.text += string.Format(" {0}/{1} x{2}", price.price, price.unit, price.discount);
                        }
                    });
                }
            }
        }

        /// <summary>
        /// Only hides the panel; rows and agentPrices stay until the next FillUserInfo.
        /// </summary>
        public void onCloseButtonClicked()
        {
            gameObject.SetActive(false);
        }
    }
}
