/*
 * Shows the child orders of one main order. InitCC stores the main order ID and the key/value
 * list, clears the content area and creates one CCChildOrderItem per entry, numbered from 1.
 * DoClose destroys the whole object.
 */
using Assets.Scripts.Comm;
using System.Collections.Generic;
using UnityEngine;

public class CCChildOrderMgr : MonoBehaviour
{
    private List<RtnJsonItem> childGroupList;
    private Object childOrderItemPrefab;
    public GameObject ContentTarget;
    private string mainID;

    // Use this for initialization
    void Awake ()
    {
        childOrderItemPrefab = Resources.Load("Prefab/UI/ChildOrderItem", typeof (GameObject));
    }
    
    public void InitCC(string _mainID, List<RtnJsonItem> list)
    {
        mainID = _mainID;
        childGroupList = list;
        InitChildOrderItem();
    }

    private void InitChildOrderItem()
    {
        // A null list leaves the existing rows in place, while an empty list clears them.
        if (childGroupList == null)
        {
            return;
        }
        for (int i = ContentTarget.transform.childCount - 1; i >= 0; i--)
        {
            Destroy(ContentTarget.transform.GetChild(i).gameObject);
        }
        var index = 1;
        childGroupList.ForEach(x =>
        {
            var item = Instantiate(childOrderItemPrefab) as GameObject;
            item.transform.SetParent(ContentTarget.transform);
            var childItem = item.GetComponent<CCChildOrderItem>();
            if (childItem != null)
            {
                // Each entry's key goes in as the child order ID and its value as the status.
                // index only rises when the prefab has the component, so numbering skips entries
                // without it.
                childItem.Init(index++, mainID, x.key, x.value);
            }
        });
    }


    public void DoClose()
    {
        Destroy(gameObject);
    }

    // Use this for initialization
    void Start ()
    {
    }
    
	// Update is called once per frame
	void Update ()
	{
	
	}
}
