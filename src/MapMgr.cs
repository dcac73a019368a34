/*
 * Opens a map when its list entry is clicked. Start clears the shared map file name and caches the
 * GUI object's LevelSelect. A click copies the entry's map name into VirtualCCHelper and loads the
 * FightCCEngine scene.
 */
using UnityEngine;
using Assets.Scripts.Comm;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// 地图管理
/// </summary>
public class MapMgr : MonoBehaviour, IPointerClickHandler
{


    public int type;//0 上期地图1 最新地图2 我的地图

    private LevelSelect levelSelect;

    void Start()
    {
        VirtualCCHelper.JsonFileName = null;

        var gui = GameObject.Find("GUI");
        levelSelect = gui.GetComponent<LevelSelect>();
    }

    /// <summary>
    /// 点击事件
    /// </summary>
    /// <param name="eventData"></param>
    public void OnPointerClick(PointerEventData eventData)
    {
        SingleClick();
    }

    /// <summary>
    /// 点击
    /// </summary>
    public void SingleClick()
    {
        CCProjectItemView curr = GetComponent<CCProjectItemView>();

        // IsSend is set only when the status label matches this text exactly, and nothing here
        // resets it to false.
        if(curr.statusText.GetComponent<Text>().text == "发送成功") {
            VirtualCCHelper.IsSend = true;
        }

        if (curr != null)
        {
            // The name is stored before JumpLevel, so it is already set when the scene change
            // begins.
            VirtualCCHelper.JsonFileName = curr._mapInfo.MapName;
            levelSelect.JumpLevel((int)GameScenes.FightCCEngine);
        }
        else {
            VirtualCCHelper.JsonFileName = curr._mapInfo.MapName;
            levelSelect.JumpLevel((int)GameScenes.FightCCEngine);
        }
    }


}
