/*
 * Represents one project row in the left list: initItem stores its MCCProjectCategoryInfo, and
 * clicks raise onItemButton or onDeleteButton with it, doing nothing when no handler is
 * subscribed.
 */
using UnityEngine;
using UnityEngine.UI;

public class CCProjectLeftMgrItemView : MonoBehaviour
{
    private MCCProjectCategoryInfo _projectCategoryInfo;

    public GameObject itemButtonGameObject;
    public GameObject orderInfoGameObject;

    public delegate void ItemButtonEventHandler(MCCProjectCategoryInfo projectCategoryInfo);
    public event ItemButtonEventHandler onItemButton;

    public delegate void DeleteButtonEventHandler(MCCProjectCategoryInfo projectCategoryInfo);
    public event DeleteButtonEventHandler onDeleteButton;

    void OnEnable()
    {
    }

    void Update()
    {
    }

    /// <summary>
    /// CCProjectsMgrView also calls this directly to select a row after rebuilding the list.
    /// </summary>
    public void onItemButtonClicked()
    {
        if (onItemButton != null)
            onItemButton(_projectCategoryInfo);
    }

    public void initItem(MCCProjectCategoryInfo projectCategoryInfo)
    {
        _projectCategoryInfo = projectCategoryInfo;
    }

    public void onDeleteButtonClicked()
    {
        if (onDeleteButton != null)
        {
            onDeleteButton(_projectCategoryInfo);
        }
    }
}
