/*
 * Builds the design grid of the current project category, showing only maps whose name contains
 * VirtualCCHelper.filterStr. Refresh starts the RefreshPanel coroutine, which clears the grid and
 * creates one ProjectItem per matching map. Each item's onMoreButton event shares
 * curOperationPanel, so opening one item's operation panel hides the one opened before.
 */
using System.Collections;
using UnityEngine;
using strange.extensions.mediation.impl;
using Assets.Scripts.Comm;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Design grid of the selected project.
    /// </summary>
    public class CCProjectDBView : View
    {
        public GameObject TargetGroup;

        /// <summary>
        /// Loaded once in Awake and instantiated for every shown map.
        /// </summary>
        private Object itemPrefab;
        /// <summary>
        /// The operation panel currently open, shared by every item in the grid; it is not reset
        /// when the grid is rebuilt.
        /// </summary>
        private GameObject curOperationPanel;

        protected override void Awake()
        {
            itemPrefab = Resources.Load("Prefab/UI/ProjectItem", typeof(GameObject));
            base.Awake();
        }

        public void Refresh()
        {
            // StartCoroutine needs an active object, which is why the mediator calls this only
            // when the view is active and enabled.
            StartCoroutine(RefreshPanel());
        }

        internal IEnumerator RefreshPanel()
        {
            // Waits one frame before rebuilding, as the map grid does.
            yield return null;

            // The grid is cleared before the null check, so with no current project the grid is
            // left empty.
            for (int i = TargetGroup.transform.childCount - 1; i >= 0; i--)
            {
                Destroy(TargetGroup.transform.GetChild(i).gameObject);
            }

            if (VirtualCCHelper.currentProjectCategory == null)
            {
                yield break;
            }

            // Counts only the shown maps, so item names run Item-0, Item-1 and so on without gaps.
            int id = 0;
            foreach (MCCMapInfo mapInfo in VirtualCCHelper.currentProjectCategory.productList)
            {
                // An empty filter shows every map; otherwise string.Contains matches with case
                // sensitivity.
                if (VirtualCCHelper.filterStr.Length == 0
                    || mapInfo.MapName.Contains(VirtualCCHelper.filterStr))
                {
                    GameObject go = Instantiate(itemPrefab) as GameObject;
                    go.name = "Item-" + id.ToString();
                    go.transform.SetParent(TargetGroup.transform);
                    go.transform.localScale = Vector3.one;

                    // The ProjectItem prefab must carry a CCProjectItemView for the item to be set
                    // up.
                    CCProjectItemView projectItemView = go.GetComponent<CCProjectItemView>();
                    projectItemView.initItem(mapInfo);

                    // Only one operation panel stays open: opening a new one hides the last.
                    projectItemView.onMoreButton += (GameObject operationPanel) =>
                    {
                        // Opening the panel that is already current leaves it as it is.
                        if (curOperationPanel != operationPanel)
                        {
                            if (curOperationPanel != null)
                            {
                                curOperationPanel.SetActive(false);
                            }
                            curOperationPanel = operationPanel;
                        }
                    };

                    id++;
                }
            }
        }
    }
}
