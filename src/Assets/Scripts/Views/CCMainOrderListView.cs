/*
 * Builds the main order rows from VirtualCCHelper.MainOrderDB each time the view is enabled, and
 * hides the view on Back. Rows are added in reverse list order and numbered from 1, so the last
 * order in LocalMainOrderList is shown first as number 1.
 */
using UnityEngine;
using System;
using BestHTTP;
using Warensoft.Unity.Communication.Client;

namespace Assets.Scripts.Views
{
    public class CCMainOrderListView : strange.extensions.mediation.impl.View
    {
        public GameObject mainOrderObject;
        public GameObject TargetGroup;
        private HttpClient httpClient;
        private UnityEngine.Object _itemPrefab;

        public strange.extensions.signal.impl.Signal ProjectDataChangedSignal = new strange.extensions.signal.impl.Signal();

        void Awake()
        {
            _itemPrefab = Resources.Load("Prefab/UI/MainOrderItem", typeof(GameObject));
            httpClient = UnityCommunicationManager.CreateInstance().GetHttpClient();
        }

        private void InitMainOrder() 
        {
            if (Assets.Scripts.Comm.VirtualCCHelper.MainOrderDB == null)
            {
                return;
            }
            // Coroutines of this view are stopped and old rows destroyed before the rebuild. A
            // null MainOrderDB returns before this, leaving the previous rows in place.
            StopAllCoroutines();
            for (int i = TargetGroup.transform.childCount - 1; i >= 0; i--)
            {
                Destroy(TargetGroup.transform.GetChild(i).gameObject);
            }
            Resources.UnloadUnusedAssets();
            GC.Collect();
            int index = 1;
            // With three orders, list index 2 is shown first as 1 and index 0 last as 3. The
            // object name keeps the list index, so Item-2 is labelled 1.
            for (int i = Assets.Scripts.Comm.VirtualCCHelper.MainOrderDB.LocalMainOrderList.Count - 1; i >= 0; i--) 
            {
                MCCMainOrderItem item = Assets.Scripts.Comm.VirtualCCHelper.MainOrderDB.LocalMainOrderList[i];
                {
                    GameObject go = Instantiate(_itemPrefab) as GameObject;
                    go.name = "Item-" + i;
                    go.transform.SetParent(TargetGroup.transform);
                    go.transform.localScale = Vector3.one;
                    CCMainOrderListItem orderListItem = go.GetComponent<CCMainOrderListItem>();
                    orderListItem.initItem(index++, item);
                }
            }
        }

        public void onBackButtonClicked()
        {
            this.mainOrderObject.SetActive(false);
        }

        void OnEnable()
        {
            InitMainOrder();
        }
    }
}
