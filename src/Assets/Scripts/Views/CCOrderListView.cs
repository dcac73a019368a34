/*
 * Lists the local orders, newest first, rebuilding its rows from VirtualCCHelper.OrderDB every
 * time the panel becomes active. OnEnable calls InitOrder, which clears the existing rows and
 * makes one row from the OrderItem prefab for each order. The back button only deactivates the
 * panel, so the next activation rebuilds the list from the current data.
 */
using System;
using Assets.Scripts.Comm;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// List of the local orders (OrderDB.LocalOrderList), rebuilt each time it is shown.
    /// </summary>
    public class CCOrderListView : View
    {
        /// <summary>
        /// Parent of the row objects; all its children are treated as rows and destroyed on
        /// rebuild.
        /// </summary>
        public GameObject TargetGroup;
        public Signal ProjectDataChangedSignal = new Signal();

        private UnityEngine.Object _itemPrefab;

        protected override void Awake()
        {
            // Loaded once; every rebuild instantiates rows from this prefab.
            _itemPrefab = Resources.Load("Prefab/UI/OrderItem", typeof(GameObject));
            base.Awake();
        }

        /// <summary>
        /// The newest order comes first, numbered from 1, as in the main order list.
        /// </summary>
        private void InitOrder()
        {
            if (VirtualCCHelper.OrderDB == null)
            {
                // Returning here also skips the clearing, so rows from an earlier build stay
                // visible.
                return;
            }
            // Children are removed from the last index down, so the indices still to visit stay
            // valid while destroying.
            for (int i = TargetGroup.transform.childCount - 1; i >= 0; i--)
            {
                Destroy(TargetGroup.transform.GetChild(i).gameObject);
            }
            int index = 1;
            // The list is read backwards, so the last stored order is shown first. Example: three
            // orders give rows named Item-2, Item-1 and Item-0, numbered 1, 2 and 3.
            for (int i = VirtualCCHelper.OrderDB.LocalOrderList.Count - 1; i >= 0; i--)
            {
                MCCOrderInfo item = VirtualCCHelper.OrderDB.LocalOrderList[i];
                GameObject go = Instantiate(_itemPrefab) as GameObject;
                go.name = "Item-" + i;
                go.transform.SetParent(TargetGroup.transform);
                go.transform.localScale = Vector3.one;
                // Row text is number, name, status description, order id and time, separated by
                // spaces.
                go.GetComponentInChildren<Text>().text = string.Format("{0} {1} {2} {3} {4}", index++, item.OrderName,
                    VirtualCCHelper.GetDescriptionByName<CCOrderStatus>(item.OrderStatus), item.CCOrderID, item.OrderTime);
            }
        }

        /// <summary>
        /// Deactivating the panel makes the next OnEnable rebuild the rows.
        /// </summary>
        public void onBackButtonClicked()
        {
            gameObject.SetActive(false);
        }

        void OnEnable()
        {
            InitOrder();
        }
    }
}
