/*
 * Slides a tool group in and out when this object's own Button is clicked. Init places
 * ToolGroupObject at showXPos (32 on iPhone X, -1 otherwise) almost at once; each click flips
 * openFlag and tweens to that position or to x -280 over 0.4 s.
 */
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine;
using Vectrosity;
using DG.Tweening;
using Assets.Scripts.Comm;

public class CCDrawToolView : strange.extensions.mediation.impl.View
{
    public GameObject ToolGroupObject;

    bool openFlag = true;

    private float showXPos = -1;

    internal void Init()
    {
        if(VirtualCCHelper.isIphoneX)
        {
            showXPos = 32;
        }

        this.ToolGroupObject.GetComponent<RectTransform>().DOMoveX(openFlag ? showXPos : -280, 0.05F); ;

        var btn = GetComponent<Button>();

        btn.onClick.AddListener(() =>
        {
            DoBtnClicked();
        });

    }

    void DoBtnClicked()
    {
        openFlag = !openFlag;

        UpdateDrawTool();
    }

    void UpdateDrawTool()
    {
        ToolGroupObject.GetComponent<RectTransform>().DOMoveX(openFlag ? showXPos : -280,0.4F);
    }
}
