/*
 * Slides editing panels in and out for the object that is currently selected in the scene. Init
 * parks every panel just past the right screen edge and deactivates it. The two
 * OnModificationClick overloads later activate a panel, slide it flush with the right edge, give
 * it its model object, refresh it and show the shared background. The parameterless overload looks
 * up the selected object in VirtualCCHelper.ObjectScript. The string overload instead takes the
 * selected object's grandparent and scans that dictionary for the model whose info label is
 * attached to it. Init must run first, because it is the only place that assigns the background.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;
using Assets.Scripts.Comm;
using Assets.Scripts.Interface;
using Assets.Scripts.Cmd;
using strange.extensions.mediation.impl;
using Assets.Scripts.Views;

/// <summary>
/// Holds one scene panel reference per kind of editable part. Every panel has two positions: parked
/// off the right edge while hidden, and docked against the right edge while open. Only the x
/// coordinate changes between the two.
/// </summary>
public class CCModificationMgrView : View {
    /// <summary>
    /// Shared backdrop, taken from VirtualCCHelper.BackgroundObject in Init. It stays null until
    /// Init runs, so calling either click handler earlier throws when that handler tries to show
    /// it. Each open path sets it active, and nothing in this class hides it again after Init.
    /// </summary>
    private GameObject backGround = null;
    // 窗户组件 修改入口
    public GameObject ModiFrame;

    //BEW窗户 修改入口
    public GameObject ModiFrameBEW;
    //TR窗户 修改入口
    public GameObject ModiFrameTR;
    //SA窗户 修改入口
    public GameObject ModiFrameSA;
    //CA窗户 修改入口
    public GameObject ModiFrameCA;
    //CAS窗户 修改入口
    public GameObject ModiFrameCAS;
    //窗户类型A
    public GameObject ModiFrameA;
    //窗户类型TF
    public GameObject ModiFrameTF;
    //窗户类型UC
    public GameObject ModiFrameUC;


    // 横杆BAR 修改入口
    public GameObject ModiBar;

    // LEAF扇 修改入口
    public GameObject ModiLeaf;

    // LeafInLeaf扇 修改入口
    public GameObject ModiLeafInLeaf;

    // DoubleLeaf 扇 修改入口
    public GameObject ModiDoubleLeaf;

    // Sash 扇 修改入口
    public GameObject ModiSash;

    // FoldLeaf 扇 修改入口
    public GameObject ModiFoldLeaf;

    // Frame 附件  修改入口
    public GameObject ModiFrameAncillary;

    // Barancillary 附件  修改入口
    public GameObject ModiBarAncillary;

    // FrameBEWAncillary附件修改入口
    public GameObject ModiFrameBEWAncillary;
    // FrameTRAncillary附件修改入口
    public GameObject ModiFrameTRAncillary;
    // FrameSAAncillary附件修改入口
    public GameObject ModiFrameSAAncillary;
    // FrameCAAncillary附件修改入口
    public GameObject ModiFrameCAAncillary;
    // FrameCASAncillary附件修改入口
    public GameObject ModiFrameCASAncillary;
    // Join Bar修改入口
    public GameObject ModiJoinBar;
 
    // 角码禁开骨架修改入口
    public GameObject ModiCornerBarGroup;

    // 玻璃 修改入口
    public GameObject ModiGlass;

    // 安全锁集合 修改入口
    public GameObject ModiSecurityFrame;

    // 墙 修改入口
    public GameObject ModiWall;

    // 初始化显示
    private void InitUI() {
        // Duration of the hiding tweens. At 0.01 seconds the panels leave the screen almost at
        // once. Each panel is deactivated in its tween's completion callback, so it is still
        // active for that short moment.
        float moveTime = 0.01f;
        #region 窗户方案

        // Target x is Screen.width plus half the panel width plus 10. With a centered pivot, a
        // 400-wide panel on a 1920-wide screen gets its center at 1920 + 200 + 10 = 2130 and its
        // left edge at 1930, which is 10 past the right edge. The open paths tween back to
        // Screen.width minus half the width.
        ModiFrame.transform.GetComponent<RectTransform>().DOMoveX(Screen.width + ModiFrame.GetComponent<RectTransform>().sizeDelta.x * 0.5f + 10, moveTime).OnComplete(() => { ModiFrame.SetActive(false); });

        ModiFrameA.transform.GetComponent<RectTransform>().DOMoveX(Screen.width + ModiFrameA.GetComponent<RectTransform>().sizeDelta.x * 0.5f + 10, moveTime).OnComplete(() => { ModiFrameA.SetActive(false); });

        ModiFrameTF.transform.GetComponent<RectTransform>().DOMoveX(Screen.width + ModiFrameTF.GetComponent<RectTransform>().sizeDelta.x * 0.5f + 10, moveTime).OnComplete(() => { ModiFrameTF.SetActive(false); });

        ModiFrameUC.transform.GetComponent<RectTransform>().DOMoveX(Screen.width + ModiFrameUC.GetComponent<RectTransform>().sizeDelta.x * 0.5f + 10, moveTime).OnComplete(() => { ModiFrameUC.SetActive(false); });

        ModiFrameBEW.transform.GetComponent<RectTransform>().DOMoveX(Screen.width + ModiFrameBEW.GetComponent<RectTransform>().sizeDelta.x * 0.5f + 10, moveTime).OnComplete(() => { ModiFrameBEW.SetActive(false); });

        ModiFrameTR.transform.GetComponent<RectTransform>().DOMoveX(Screen.width + ModiFrameTR.GetComponent<RectTransform>().sizeDelta.x * 0.5f + 10, moveTime).OnComplete(() => { ModiFrameTR.SetActive(false); });

        ModiFrameSA.transform.GetComponent<RectTransform>().DOMoveX(Screen.width + ModiFrameSA.GetComponent<RectTransform>().sizeDelta.x * 0.5f + 10, moveTime).OnComplete(() => { ModiFrameSA.SetActive(false); });

        ModiFrameCA.transform.GetComponent<RectTransform>().DOMoveX(Screen.width + ModiFrameCA.GetComponent<RectTransform>().sizeDelta.x * 0.5f + 10, moveTime).OnComplete(() => { ModiFrameCA.SetActive(false); });

        // The bar panel is parked in this group together with the frame panels, using the same
        // offset and duration.
        ModiBar.transform.GetComponent<RectTransform>().DOMoveX(Screen.width + ModiBar.GetComponent<RectTransform>().sizeDelta.x * 0.5f + 10, moveTime).OnComplete(() => { ModiBar.SetActive(false); });

        ModiFrameCAS.transform.GetComponent<RectTransform>().DOMoveX(Screen.width + ModiFrameCAS.GetComponent<RectTransform>().sizeDelta.x * 0.5f + 10, moveTime).OnComplete(() => { ModiFrameCAS.SetActive(false); });
        #endregion

        #region 扇方案
        // Leaf panels are parked the same way. Their completion callbacks deactivate them once the
        // tween ends, so none of them can be clicked at startup.
        ModiLeaf.transform.GetComponent<RectTransform>().DOMoveX(Screen.width + ModiLeaf.GetComponent<RectTransform>().sizeDelta.x * 0.5f + 10, moveTime).OnComplete(() => { ModiLeaf.SetActive(false); });

        // This hide tween runs for 0.1 seconds instead of moveTime, so this panel is deactivated
        // later than the rest.
        ModiLeafInLeaf.transform.GetComponent<RectTransform>().DOMoveX(Screen.width + ModiLeafInLeaf.GetComponent<RectTransform>().sizeDelta.x * 0.5f + 10, 0.1f).OnComplete(() => { ModiLeafInLeaf.SetActive(false); });

        ModiDoubleLeaf.transform.GetComponent<RectTransform>().DOMoveX(Screen.width + ModiDoubleLeaf.GetComponent<RectTransform>().sizeDelta.x * 0.5f + 10, moveTime).OnComplete(() => { ModiDoubleLeaf.SetActive(false); });

        ModiSash.transform.GetComponent<RectTransform>().DOMoveX(Screen.width + ModiSash.GetComponent<RectTransform>().sizeDelta.x * 0.5f + 10, moveTime).OnComplete(() => { ModiSash.SetActive(false); });

        ModiFoldLeaf.transform.GetComponent<RectTransform>().DOMoveX(Screen.width + ModiFoldLeaf.GetComponent<RectTransform>().sizeDelta.x * 0.5f + 10, moveTime).OnComplete(() => { ModiFoldLeaf.SetActive(false); });
        #endregion
        #region 附件
        // The ancillary panels share the same parking position. They are opened only by the string
        // overload of OnModificationClick.
        ModiFrameAncillary.transform.GetComponent<RectTransform>().DOMoveX(Screen.width + ModiFrameAncillary.GetComponent<RectTransform>().sizeDelta.x * 0.5f + 10, moveTime).OnComplete(() => { ModiFrameAncillary.SetActive(false); });

        ModiFrameBEWAncillary.transform.GetComponent<RectTransform>().DOMoveX(Screen.width + ModiFrameBEWAncillary.GetComponent<RectTransform>().sizeDelta.x * 0.5f + 10, moveTime).OnComplete(() => { ModiFrameBEWAncillary.SetActive(false); });

        ModiFrameTRAncillary.transform.GetComponent<RectTransform>().DOMoveX(Screen.width + ModiFrameTRAncillary.GetComponent<RectTransform>().sizeDelta.x * 0.5f + 10, moveTime).OnComplete(() => { ModiFrameTRAncillary.SetActive(false); });

        ModiFrameSAAncillary.transform.GetComponent<RectTransform>().DOMoveX(Screen.width + ModiFrameSAAncillary.GetComponent<RectTransform>().sizeDelta.x * 0.5f + 10, moveTime).OnComplete(() => { ModiFrameSAAncillary.SetActive(false); });

        ModiFrameCAAncillary.transform.GetComponent<RectTransform>().DOMoveX(Screen.width + ModiFrameCAAncillary.GetComponent<RectTransform>().sizeDelta.x * 0.5f + 10, moveTime).OnComplete(() => { ModiFrameCAAncillary.SetActive(false); });

        ModiBarAncillary.transform.GetComponent<RectTransform>().DOMoveX(Screen.width + ModiBarAncillary.GetComponent<RectTransform>().sizeDelta.x * 0.5f + 10, moveTime).OnComplete(() => { ModiBarAncillary.SetActive(false); });

        ModiFrameCASAncillary.transform.GetComponent<RectTransform>().DOMoveX(Screen.width + ModiFrameCASAncillary.GetComponent<RectTransform>().sizeDelta.x * 0.5f + 10, moveTime).OnComplete(() => { ModiFrameCASAncillary.SetActive(false); });
 
        #endregion

        #region 禁开

        // Together with the groups above, this group covers every panel field of the class, so
        // every panel starts hidden and inactive.
        ModiJoinBar.transform.GetComponent<RectTransform>().DOMoveX(Screen.width + ModiJoinBar.GetComponent<RectTransform>().sizeDelta.x * 0.5f + 10, moveTime).OnComplete(() => { ModiJoinBar.SetActive(false); });

        ModiCornerBarGroup.transform.GetComponent<RectTransform>().DOMoveX(Screen.width + ModiCornerBarGroup.GetComponent<RectTransform>().sizeDelta.x * 0.5f + 10, moveTime).OnComplete(() => { ModiCornerBarGroup.SetActive(false); });

        ModiGlass.transform.GetComponent<RectTransform>().DOMoveX(Screen.width + ModiGlass.GetComponent<RectTransform>().sizeDelta.x * 0.5f + 10, moveTime).OnComplete(() => { ModiGlass.SetActive(false); });

        ModiSecurityFrame.transform.GetComponent<RectTransform>().DOMoveX(Screen.width + ModiSecurityFrame.GetComponent<RectTransform>().sizeDelta.x * 0.5f + 10, moveTime).OnComplete(() => { ModiSecurityFrame.SetActive(false); });

        ModiWall.transform.GetComponent<RectTransform>().DOMoveX(Screen.width + ModiWall.GetComponent<RectTransform>().sizeDelta.x * 0.5f + 10, moveTime).OnComplete(() => { ModiWall.SetActive(false); });

        #endregion
    }

    /// <summary>
    /// Assigns the shared background, then starts the hiding tweens between showing and hiding it.
    /// The panels' SetActive(false) callbacks fire when the tweens complete, not before Init
    /// returns. Call Init once before either click handler runs.
    /// </summary>
    internal void Init()
    {
        //初始化要显示的组件
        backGround = VirtualCCHelper.BackgroundObject;
        // The background is active only while InitUI starts the tweens and is switched off right
        // afterwards. Deactivating the panels is left to the tween callbacks.
        backGround.SetActive(true);
        InitUI();
        backGround.SetActive(false);
    }
    #region 修改方案
    /// <summary>
    /// Opens the editing panel for VirtualCCHelper.CurrentGameObject. It does nothing when there is
    /// no selection, when the object (after the bar redirect) is not a key in ObjectScript, or when
    /// the stored value is null. The tests below are separate ifs, not an else chain, so a value
    /// that passes several of them opens every matching panel. Neither click handler ever hides a
    /// panel that is already open.
    /// </summary>
    public void OnModificationClick() {
        GameObject currentGameObject = VirtualCCHelper.CurrentGameObject;
        // With no selection the call ends before anything changes, and the background keeps its
        // current state.
        if (currentGameObject == null) {
            return;
        }
        //Bar类不处理 用父物体Frame替代处理
        SelfManager currentGameObjectSelfManager = currentGameObject.GetComponent<SelfManager>();
        if (currentGameObjectSelfManager != null)
        {
            // An object whose SelfManager typeName equals the name of BarPosition Left, Right, Top
            // or Bottom is swapped for its parent before the lookup, so clicking it edits the
            // parent's model. Such an object must have a parent. Objects without SelfManager, or
            // with any other typeName, are looked up unchanged.
            if (currentGameObjectSelfManager.typeName == BarPosition.Left.ToString() || currentGameObjectSelfManager.typeName == BarPosition.Right.ToString() || currentGameObjectSelfManager.typeName == BarPosition.Top.ToString() || currentGameObjectSelfManager.typeName == BarPosition.Bottom.ToString())
            {
                currentGameObject = currentGameObject.transform.parent.gameObject;
            }
        }


        // Only objects registered in ObjectScript can be edited. A key whose value is null gets
        // past this check but is stopped by the null test below.
        if (VirtualCCHelper.ObjectScript.ContainsKey(currentGameObject)) {
            CCBase ccbase = null;
            VirtualCCHelper.ObjectScript.TryGetValue(currentGameObject, out ccbase);
            if (ccbase != null) {
                #region 窗户方案
                //窗户类型
                if (ccbase.TypeName == "Frame") {
                    // Frame kinds are picked by comparing the whole TypeName string and then
                    // casting. If the string matches but the cast fails, no panel opens for this
                    // branch.
                    Frame frame = ccbase as Frame;
                    if (frame != null) {
                        // The panel is activated before the tween so it can be seen while sliding
                        // in. Target x is Screen.width minus half the width: for a 400-wide panel
                        // on a 1920-wide screen that is 1720, which puts the right edge on 1920
                        // with a centered pivot. The 0.5 second slide has an empty completion
                        // callback.
                        ModiFrame.SetActive(true);
                        ModiFrame.transform.GetComponent<RectTransform>().DOMoveX(Screen.width - ModiFrame.GetComponent<RectTransform>().sizeDelta.x * 0.5f, 0.5f).OnComplete(() => { });
                        // The model is handed to the panel component before Refresh is called.
                        // Every branch in both overloads keeps this set-then-refresh order.
                        CCUIFrameView ccFrame = ModiFrame.GetComponent<CCUIFrameView>();
                        ccFrame.SetFrame(frame);
                        ccFrame.Refresh();
                        backGround.SetActive(true);
                    }
                }

                //FrameA类型
                if (ccbase.TypeName == "FrameA")
                {
                    // FrameA, FrameTF and FrameUC use type-specific setters (SetFrameA,
                    // SetFrameTF, SetFrameUC). Frame and the BEW, TR, SA, CA and CAS kinds use
                    // SetFrame.
                    FrameA frameA = ccbase as FrameA;
                    if (frameA != null)
                    {
                        ModiFrameA.SetActive(true);
                        ModiFrameA.transform.GetComponent<RectTransform>().DOMoveX(Screen.width - ModiFrameA.GetComponent<RectTransform>().sizeDelta.x * 0.5f, 0.5f).OnComplete(() => { });
                        CCUIFrameAView ccFrame = ModiFrameA.GetComponent<CCUIFrameAView>();
                        ccFrame.SetFrameA(frameA);
                        ccFrame.Refresh();
                        backGround.SetActive(true);
                    }
                }

                //FrameTF类型
                if (ccbase.TypeName == "FrameTF")
                {
                    FrameTF frameTF= ccbase as FrameTF;
                    if (frameTF != null)
                    {
                        ModiFrameTF.SetActive(true);
                        ModiFrameTF.transform.GetComponent<RectTransform>().DOMoveX(Screen.width - ModiFrameTF.GetComponent<RectTransform>().sizeDelta.x * 0.5f, 0.5f).OnComplete(() => { });
                        CCUIFrameTFView ccFrame = ModiFrameTF.GetComponent<CCUIFrameTFView>();
                        ccFrame.SetFrameTF(frameTF);
                        ccFrame.Refresh();
                        backGround.SetActive(true);
                    }
                }

                //FrameUC类型
                if (ccbase.TypeName == "FrameUC")
                {
                    FrameUC frameUC = ccbase as FrameUC;
                    if (frameUC != null)
                    {
                        ModiFrameUC.SetActive(true);
                        ModiFrameUC.transform.GetComponent<RectTransform>().DOMoveX(Screen.width - ModiFrameUC.GetComponent<RectTransform>().sizeDelta.x * 0.5f, 0.5f).OnComplete(() => { });
                        CCUIFrameUCView ccFrame = ModiFrameUC.GetComponent<CCUIFrameUCView>();
                        ccFrame.SetFrameUC(frameUC);
                        ccFrame.Refresh();
                        backGround.SetActive(true);
                    }
                }

                //BEW方案 
                if (ccbase.TypeName == "FrameBEW") {
                    FrameBEW frameBEW = ccbase as FrameBEW;
                    if (frameBEW != null) {
                        // The BEW, TR, SA, CA and CAS branches open their main panels here. The
                        // string overload opens separate ancillary panels for these same kinds
                        // when one of their dimension labels is selected.
                        ModiFrameBEW.SetActive(true);
                        ModiFrameBEW.transform.GetComponent<RectTransform>().DOMoveX(Screen.width - ModiFrameBEW.GetComponent<RectTransform>().sizeDelta.x * 0.5f, 0.5f).OnComplete(() => { });
                        CCUIFrameBEWView ccFrame = ModiFrameBEW.GetComponent<CCUIFrameBEWView>();
                        ccFrame.SetFrame(frameBEW);
                        ccFrame.Refresh();
                        backGround.SetActive(true);
                    }
                }

                //TR方案
                if (ccbase.TypeName == "FrameTR") {
                    FrameTR frameTR = ccbase as FrameTR;
                    if (frameTR != null) {
                        ModiFrameTR.SetActive(true);
                        ModiFrameTR.transform.GetComponent<RectTransform>().DOMoveX(Screen.width - ModiFrameTR.GetComponent<RectTransform>().sizeDelta.x * 0.5f, 0.5f).OnComplete(() => { });
                        CCUIFrameTRView ccFrame = ModiFrameTR.GetComponent<CCUIFrameTRView>();
                        ccFrame.SetFrame(frameTR);
                        ccFrame.Refresh();
                        backGround.SetActive(true);
                    }
                }

                //SA方案
                if (ccbase.TypeName == "FrameSA") {
                    FrameSA frameSA = ccbase as FrameSA;
                    if (frameSA != null) {
                        ModiFrameSA.SetActive(true);
                        ModiFrameSA.transform.GetComponent<RectTransform>().DOMoveX(Screen.width - ModiFrameSA.GetComponent<RectTransform>().sizeDelta.x * 0.5f, 0.5f).OnComplete(() => { });
                        CCUIFrameSAView ccFrame = ModiFrameSA.GetComponent<CCUIFrameSAView>();
                        ccFrame.SetFrame(frameSA);
                        ccFrame.Refresh();
                        backGround.SetActive(true);
                    }
                }

                //CA方案
                if (ccbase.TypeName == "FrameCA") {
                    FrameCA frameCA = ccbase as FrameCA;
                    if (frameCA != null) {
                        ModiFrameCA.SetActive(true);
                        ModiFrameCA.transform.GetComponent<RectTransform>().DOMoveX(Screen.width - ModiFrameCA.GetComponent<RectTransform>().sizeDelta.x * 0.5f, 0.5f).OnComplete(() => { });
                        CCUIFrameCAView ccFrame = ModiFrameCA.GetComponent<CCUIFrameCAView>();
                        ccFrame.SetFrame(frameCA);
                        ccFrame.Refresh();
                        backGround.SetActive(true);
                    }
                }

                //CAS方案
                if (ccbase.TypeName == "FrameCAS") {
                    FrameCAS frameCAS = ccbase as FrameCAS;
                    if (frameCAS != null) {
                        ModiFrameCAS.SetActive(true);
                        ModiFrameCAS.transform.GetComponent<RectTransform>().DOMoveX(Screen.width - ModiFrameCAS.GetComponent<RectTransform>().sizeDelta.x * 0.5f, 0.5f).OnComplete(() => { });
                        CCUIFrameCASView ccFrame = ModiFrameCAS.GetComponent<CCUIFrameCASView>();
                        ccFrame.SetFrame(frameCAS);
                        ccFrame.Refresh();
                        backGround.SetActive(true);
                    } 
                }
                #endregion
                #region 附件
                //JoinBar横框
                if (ccbase.TypeName == "JoinBar") {
                    // JoinBar and CornerBarGroup are matched by TypeName like the frames. From Bar
                    // onward the tests are plain casts, so any subclass of the cast type also
                    // opens that panel.
                    JoinBar joinBar = ccbase as JoinBar;
                    if (joinBar != null) {
                        ModiJoinBar.SetActive(true);
                        ModiJoinBar.transform.GetComponent<RectTransform>().DOMoveX(Screen.width - ModiJoinBar.GetComponent<RectTransform>().sizeDelta.x * 0.5f, 0.5f).OnComplete(() => { });
                        CCUIJoinBarView ccJoinBarView = ModiJoinBar.GetComponent<CCUIJoinBarView>();
                        ccJoinBarView.SetJoinBar(joinBar);
                        ccJoinBarView.Refresh();
                        backGround.SetActive(true);
                    }
                }
                #endregion

                #region BarGroup角码禁开组
                if (ccbase.TypeName == "CornerBarGroup") {
                    CornerBarGroup cornerBarGroup = ccbase as CornerBarGroup;
                    if (cornerBarGroup != null) {
                        ModiCornerBarGroup.SetActive(true);
                        ModiCornerBarGroup.transform.GetComponent<RectTransform>().DOMoveX(Screen.width - ModiCornerBarGroup.GetComponent<RectTransform>().sizeDelta.x * 0.5f, 0.5f).OnComplete(() => { });
                        CCUICornerBarGroupView ccCornerBarGroupView = ModiCornerBarGroup.GetComponent<CCUICornerBarGroupView>();
                        ccCornerBarGroupView.SetCornerBarGroup(cornerBarGroup);
                        ccCornerBarGroupView.Refresh();
                        backGround.SetActive(true);
                    }
                }
                #endregion

                #region 窗内BAR横框
                Bar bar = ccbase as Bar;
                // Matched by cast. An object redirected to its parent above is not the one looked
                // up here, so this branch sees only bars that were looked up under their own
                // GameObject.
                if (bar != null) {
                    ModiBar.SetActive(true);
                    ModiBar.transform.GetComponent<RectTransform>().DOMoveX(Screen.width - ModiBar.GetComponent<RectTransform>().sizeDelta.x * 0.5f, 0.5f).OnComplete(() => { });
                    CCUIBarView ccBarView = ModiBar.GetComponent<CCUIBarView>();
                    ccBarView.SetBar(bar);
                    ccBarView.Refresh();
                    backGround.SetActive(true);
                }
                #endregion

                #region 玻璃
                Glass glass = ccbase as Glass;
                // Glass opens its panel only when both CircleHoleList and RectHoleList are
                // non-null. If either list is null, nothing opens for this value.
                if (glass != null && glass.CircleHoleList != null && glass.RectHoleList != null) {
                    ModiGlass.SetActive(true);
                    ModiGlass.transform.GetComponent<RectTransform>().DOMoveX(Screen.width - ModiGlass.GetComponent<RectTransform>().sizeDelta.x * 0.5f, 0.5f).OnComplete(() => { });
                    CCUIGlassView ccGlassView = ModiGlass.GetComponent<CCUIGlassView>();
                    ccGlassView.SetGlass(glass);
                    ccGlassView.Refresh();
                    backGround.SetActive(true);
                }
                #endregion

                #region 扇
                Leaf leaf = ccbase as Leaf;
                // Leaf, LeafInLeaf, DoubleLeaf, BaseSash and FoldLeaf are tested one after
                // another. A value whose type passes several of these casts opens each of those
                // panels in turn.
                if (leaf != null) {
                    ModiLeaf.SetActive(true);
                    ModiLeaf.transform.GetComponent<RectTransform>().DOMoveX(Screen.width - ModiLeaf.GetComponent<RectTransform>().sizeDelta.x * 0.5f, 0.5f).OnComplete(() => { });
                    CCUILeafView ccLeafView = ModiLeaf.GetComponent<CCUILeafView>();
                    ccLeafView.SetLeaf(leaf);
                    ccLeafView.Refresh();
                    backGround.SetActive(true);
                }

                SecurityFrame securityFrame = ccbase as SecurityFrame;
                // SecurityFrame also gets the cast-then-set pattern, through SetSecurityFrame.
                if (securityFrame != null) {
                    ModiSecurityFrame.SetActive(true);
                    ModiSecurityFrame.transform.GetComponent<RectTransform>().DOMoveX(Screen.width - ModiSecurityFrame.GetComponent<RectTransform>().sizeDelta.x * 0.5f, 0.5f).OnComplete(() => { });
                    CCUISecurityFrameView ccSecurityFrameView = ModiSecurityFrame.GetComponent<CCUISecurityFrameView>();
                    ccSecurityFrameView.SetSecurityFrame(securityFrame);
                    ccSecurityFrameView.Refresh();
                    backGround.SetActive(true);
                }

                // A wall's panel reads the wall from the current object.
                if (ccbase as Wall != null) {
                    // The cast result is not kept, and Refresh is the only call made on
                    // CCUIWallView.
                    ModiWall.SetActive(true);
                    ModiWall.transform.GetComponent<RectTransform>().DOMoveX(Screen.width - ModiWall.GetComponent<RectTransform>().sizeDelta.x * 0.5f, 0.5f).OnComplete(() => { });
                    ModiWall.GetComponent<CCUIWallView>().Refresh();
                    backGround.SetActive(true);
                }

                //LeafInLeaf扇修改
                Assets.Scripts.Comm.LeafInLeaf leafInLeaf = ccbase as Assets.Scripts.Comm.LeafInLeaf;
                // The type is written with its full Assets.Scripts.Comm namespace. Its panel
                // setter is named SetLeaf, the same name CCUILeafView uses.
                if (leafInLeaf != null) {
                    ModiLeafInLeaf.SetActive(true);
                    ModiLeafInLeaf.transform.GetComponent<RectTransform>().DOMoveX(Screen.width - ModiLeafInLeaf.GetComponent<RectTransform>().sizeDelta.x * 0.5f, 0.5f).OnComplete(() => { });
                    CCUILeafInLeafView ccLeafInLeafView = ModiLeafInLeaf.GetComponent<CCUILeafInLeafView>();
                    ccLeafInLeafView.SetLeaf(leafInLeaf);
                    ccLeafInLeafView.Refresh();
                    backGround.SetActive(true);
                }

                //DoubleLead扇修改
                DoubleLeaf doubleLeaf = ccbase as DoubleLeaf;
                if (doubleLeaf != null) {
                    ModiDoubleLeaf.SetActive(true);
                    ModiDoubleLeaf.transform.GetComponent<RectTransform>().DOMoveX(Screen.width - ModiDoubleLeaf.GetComponent<RectTransform>().sizeDelta.x * 0.5f, 0.5f).OnComplete(() => { });
                    CCUIDoubleLeafView ccDoubleLeafView = ModiDoubleLeaf.GetComponent<CCUIDoubleLeafView>();
                    ccDoubleLeafView.SetDoubleLeaf(doubleLeaf);
                    ccDoubleLeafView.Refresh();
                    backGround.SetActive(true);
                }

                //Sash扇修改
                BaseSash sash = ccbase as BaseSash;
                // The cast targets BaseSash, so any type deriving from it opens the sash panel.
                if (sash != null) {
                    ModiSash.SetActive(true);
                    ModiSash.transform.GetComponent<RectTransform>().DOMoveX(Screen.width - ModiSash.GetComponent<RectTransform>().sizeDelta.x * 0.5f, 0.5f).OnComplete(() => { });
                    CCUIBaseSashView ccSashView = ModiSash.GetComponent<CCUIBaseSashView>();
                    ccSashView.SetSash(sash);
                    ccSashView.Refresh();
                    backGround.SetActive(true);
                }

                //FoldLeaf扇修改
                FoldLeaf foldleaf = ccbase as FoldLeaf;
                // FoldLeaf is the last test, with no fallback after it, so a value of an unmatched
                // type opens nothing and shows no background.
                if (foldleaf != null) {
                    ModiFoldLeaf.SetActive(true);
                    ModiFoldLeaf.transform.GetComponent<RectTransform>().DOMoveX(Screen.width - ModiFoldLeaf.GetComponent<RectTransform>().sizeDelta.x * 0.5f, 0.5f).OnComplete(() => { });
                    CCUIFoldLeafView ccFoldLeafView = ModiFoldLeaf.GetComponent<CCUIFoldLeafView>();
                    ccFoldLeafView.SetFoldLeaf(foldleaf);
                    ccFoldLeafView.Refresh();
                    backGround.SetActive(true);
                }

                #endregion
            }
        }
    }
    #endregion

    #region 附属属性修改
    /// <summary>
    /// Opens a panel for a selected dimension label named by _name. The key is the grandparent of
    /// the selected object. The owning model is found by scanning ObjectScript for an info label
    /// whose AttachObject equals that grandparent. Three name groups are handled: frame outer
    /// values, bar values and the top-height value. They share no name, so at most one branch runs,
    /// and any other name does nothing.
    /// </summary>
    public void OnModificationClick(string _name) {
        GameObject currentGameObject = VirtualCCHelper.CurrentGameObject;
        // As in the other overload, with no selection the call ends before any name is compared.
        if (currentGameObject == null) {
            return;
        }
        // All four outer-value names lead to the same search. Which side was named is not used,
        // only the grandparent of the selected object, which must exist for the parent.parent
        // access to succeed.
        if (_name == "FrameHDownValue"
            || _name == "FrameVRightValue"
            || _name == "FrameHUpValue"
            || _name == "FrameVLeftValue"
            ) {
            //获取点击物体的上两级父物体
            GameObject FatherObj = VirtualCCHelper.CurrentGameObject.transform.parent.parent.gameObject;
            if (FatherObj == null) {
                return;
            }


            // ccbase receives the owning model and stays null when no entry's labels match.
            CCBase ccbase = null;

            // bReturn is tested only after every type check for one entry, so the scan stops after
            // the first entry that has a matching label.
            bool bReturn = false;

            // TypeName is read on every value, so each value in ObjectScript must be non-null for
            // this scan to complete.
            foreach (KeyValuePair<GameObject, CCBase> pair in VirtualCCHelper.ObjectScript) {
                if (pair.Value.TypeName == "Frame") {
                    Frame frame = pair.Value as Frame;
                    if (frame != null) {
                        // Frame checks hDownInfoLabel and vRightInfoLabel, the same pair that TR,
                        // SA, CA, CAS and UC check below.
                        if (frame.hDownInfoLabel.AttachObject == FatherObj || frame.vRightInfoLabel.AttachObject == FatherObj) {
                            ccbase = pair.Value;
                            bReturn = true;
                        }
                    }
                }
                if (pair.Value.TypeName == "FrameA") {
                    FrameA frame = pair.Value as FrameA;
                    if (frame != null) {
                        // FrameA pairs hUpInfoLabel with vRightInfoLabel instead of
                        // hDownInfoLabel.
                        if (frame.hUpInfoLabel.AttachObject == FatherObj || frame.vRightInfoLabel.AttachObject == FatherObj) {
                            ccbase = pair.Value;
                            bReturn = true;
                        }
                    }
                }

                if (pair.Value.TypeName == "FrameTF") {
                    FrameTF frame = pair.Value as FrameTF;
                    if (frame != null) {
                        // FrameTF accepts three labels: hUpInfoLabel, hUpW1InfoLabel and
                        // vRightInfoLabel.
                        if (frame.hUpInfoLabel.AttachObject == FatherObj || frame.hUpW1InfoLabel.AttachObject==FatherObj || frame.vRightInfoLabel.AttachObject == FatherObj) {
                            ccbase = pair.Value;
                            bReturn = true;
                        }
                    }
                }
                
                if (pair.Value.TypeName == "FrameBEW") {
                    FrameBEW frameBEW = pair.Value as FrameBEW;
                    if (frameBEW != null) {
                        // FrameBEW is the only kind in this search that checks all four labels,
                        // including vLeftInfoLabel. A label attached outside a kind's own set
                        // finds no owner.
                        if (frameBEW.hDownInfoLabel.AttachObject == FatherObj || frameBEW.hUpInfoLabel.AttachObject == FatherObj || frameBEW.vLeftInfoLabel.AttachObject == FatherObj || frameBEW.vRightInfoLabel.AttachObject == FatherObj) {
                            ccbase = pair.Value;
                            bReturn = true;
                        }
                    }
                }

                if (pair.Value.TypeName == "FrameTR") {
                    FrameTR frameTR = pair.Value as FrameTR;
                    if (frameTR != null) {
                        if (frameTR.hDownInfoLabel.AttachObject == FatherObj || frameTR.vRightInfoLabel.AttachObject == FatherObj) {
                            ccbase = pair.Value;
                            bReturn = true;
                        }
                    }
                }

                if (pair.Value.TypeName == "FrameSA") {
                    FrameSA frameSA = pair.Value as FrameSA;
                    if (frameSA != null) {
                        if (frameSA.hDownInfoLabel.AttachObject == FatherObj || frameSA.vRightInfoLabel.AttachObject == FatherObj) {
                            ccbase = pair.Value;
                            bReturn = true;
                        }
                    }
                }

                if (pair.Value.TypeName == "FrameCA") {
                    FrameCA frameCA = pair.Value as FrameCA;
                    if (frameCA != null) {
                        if (frameCA.hDownInfoLabel.AttachObject == FatherObj || frameCA.vRightInfoLabel.AttachObject == FatherObj) {
                            ccbase = pair.Value;
                            bReturn = true;
                        }
                    }
                }
                
                if (pair.Value.TypeName == "FrameCAS") {
                    FrameCAS frameCAS = pair.Value as FrameCAS;
                    if (frameCAS != null) {
                        if (frameCAS.hDownInfoLabel.AttachObject == FatherObj || frameCAS.vRightInfoLabel.AttachObject == FatherObj) {
                            ccbase = pair.Value;
                            bReturn = true;
                        }
                    }
                }

                if (pair.Value.TypeName == "FrameUC") {
                    FrameUC frameUC = pair.Value as FrameUC;
                    if (frameUC != null) {
                        if (frameUC.hDownInfoLabel.AttachObject == FatherObj || frameUC.vRightInfoLabel.AttachObject == FatherObj) {
                            ccbase = pair.Value;
                            bReturn = true;
                        }
                    }
                }


                // If several entries had labels on the same object, the first one enumerated would
                // win.
                if (bReturn)
                    break;
            }
            // This is reached when no frame owns the label.
            if (ccbase == null) {
                // The message is the same in all three branches, so the log alone does not show
                // which name group failed.
                Debug.Log("CCModificationMgrView  GetBaseFrame Error!");
                return;
            }


            // Frame, BEW, TR, SA, CA and CAS open their ancillary panel. TF, A and UC below reuse
            // their main frame panel instead.
            if (ccbase.TypeName == "Frame") {
                // These tests form an else-if chain, so a label selection opens at most one panel,
                // unlike the parameterless overload.
                Frame frame = ccbase as Frame;
                if (frame != null) {
                    ModiFrameAncillary.SetActive(true);
                    ModiFrameAncillary.transform.GetComponent<RectTransform>().DOMoveX(Screen.width - ModiFrameAncillary.GetComponent<RectTransform>().sizeDelta.x * 0.5f, 0.5f).OnComplete(() => { });
                    CCUIFrameAncillaryView ccFrame = ModiFrameAncillary.GetComponent<CCUIFrameAncillaryView>();
                    ccFrame.SetFrame(frame);
                    ccFrame.Refresh();
                    backGround.SetActive(true);
                }
            } else if (ccbase.TypeName == "FrameBEW") {
                FrameBEW frame = ccbase as FrameBEW;
                if (frame != null) {
                    ModiFrameBEWAncillary.SetActive(true);
                    ModiFrameBEWAncillary.transform.GetComponent<RectTransform>().DOMoveX(Screen.width - ModiFrameBEWAncillary.GetComponent<RectTransform>().sizeDelta.x * 0.5f, 0.5f).OnComplete(() => { });
                    CCUIFrameBEWAncillaryView ccFrame = ModiFrameBEWAncillary.GetComponent<CCUIFrameBEWAncillaryView>();
                    ccFrame.SetFrame(frame);
                    ccFrame.Refresh();
                    backGround.SetActive(true);
                }
            } else if (ccbase.TypeName == "FrameTR") {
                FrameTR frame = ccbase as FrameTR;
                if (frame != null) {
                    ModiFrameTRAncillary.SetActive(true);
                    ModiFrameTRAncillary.transform.GetComponent<RectTransform>().DOMoveX(Screen.width - ModiFrameTRAncillary.GetComponent<RectTransform>().sizeDelta.x * 0.5f, 0.5f).OnComplete(() => { });
                    CCUIFrameTRAncillaryView ccFrame = ModiFrameTRAncillary.GetComponent<CCUIFrameTRAncillaryView>();
                    ccFrame.SetFrame(frame);
                    ccFrame.Refresh();
                    backGround.SetActive(true);
                }
            } else if (ccbase.TypeName == "FrameSA") {
                FrameSA frame = ccbase as FrameSA;
                if (frame != null) {
                    ModiFrameSAAncillary.SetActive(true);
                    ModiFrameSAAncillary.transform.GetComponent<RectTransform>().DOMoveX(Screen.width - ModiFrameSAAncillary.GetComponent<RectTransform>().sizeDelta.x * 0.5f, 0.5f).OnComplete(() => { });
                    CCUIFrameSAAncillaryView ccFrame = ModiFrameSAAncillary.GetComponent<CCUIFrameSAAncillaryView>();
                    ccFrame.SetFrame(frame);
                    ccFrame.Refresh();
                    backGround.SetActive(true);
                }
            } else if (ccbase.TypeName == "FrameCA") {
                FrameCA frame = ccbase as FrameCA;
                if (frame != null) {
                    ModiFrameCAAncillary.SetActive(true);
                    ModiFrameCAAncillary.transform.GetComponent<RectTransform>().DOMoveX(Screen.width - ModiFrameCAAncillary.GetComponent<RectTransform>().sizeDelta.x * 0.5f, 0.5f).OnComplete(() => { });
                    CCUIFrameCAAncillaryView ccFrame = ModiFrameCAAncillary.GetComponent<CCUIFrameCAAncillaryView>();
                    ccFrame.SetFrame(frame);
                    ccFrame.Refresh();
                    backGround.SetActive(true);
                }
            } else if (ccbase.TypeName == "FrameCAS") {
                FrameCAS frame = ccbase as FrameCAS;
                if (frame != null) {
                    ModiFrameCASAncillary.SetActive(true);
                    ModiFrameCASAncillary.transform.GetComponent<RectTransform>().DOMoveX(Screen.width - ModiFrameCASAncillary.GetComponent<RectTransform>().sizeDelta.x * 0.5f, 0.5f).OnComplete(() => { });
                    CCUIFrameCASAncillaryView ccFrame = ModiFrameCASAncillary.GetComponent<CCUIFrameCASAncillaryView>();
                    ccFrame.SetFrame(frame);
                    ccFrame.Refresh();
                    backGround.SetActive(true);
                }
            }else if(ccbase.TypeName=="FrameTF")
            {
              // For FrameTF this branch opens the same panel, with the same SetFrameTF call, that
              // the parameterless overload uses for a selected FrameTF.
              FrameTF frame = ccbase as FrameTF;
              if (frame != null)
              {
                  ModiFrameTF.SetActive(true);
                  ModiFrameTF.transform.GetComponent<RectTransform>().DOMoveX(Screen.width - ModiFrameTF.GetComponent<RectTransform>().sizeDelta.x * 0.5f, 0.5f).OnComplete(() => { });
                  CCUIFrameTFView ccFrame = ModiFrameTF.GetComponent<CCUIFrameTFView>();
                  ccFrame.SetFrameTF(frame);
                  ccFrame.Refresh();
                  backGround.SetActive(true);
              }
            }
            else if (ccbase.TypeName == "FrameA") {
              FrameA frame = ccbase as FrameA;
              if (frame != null)
              {
                  ModiFrameA.SetActive(true);
                  ModiFrameA.transform.GetComponent<RectTransform>().DOMoveX(Screen.width - ModiFrameA.GetComponent<RectTransform>().sizeDelta.x * 0.5f, 0.5f).OnComplete(() => { });
                  CCUIFrameAView ccFrame = ModiFrameA.GetComponent<CCUIFrameAView>();
                  ccFrame.SetFrameA(frame);
                  ccFrame.Refresh();
                  backGround.SetActive(true);
              }
            }
            else if (ccbase.TypeName == "FrameUC")
            {
              FrameUC frame = ccbase as FrameUC;
              if (frame != null)
              {
                  ModiFrameUC.SetActive(true);
                  ModiFrameUC.transform.GetComponent<RectTransform>().DOMoveX(Screen.width - ModiFrameUC.GetComponent<RectTransform>().sizeDelta.x * 0.5f, 0.5f).OnComplete(() => { });
                  CCUIFrameUCView ccFrame = ModiFrameUC.GetComponent<CCUIFrameUCView>();
                  ccFrame.SetFrameUC(frame);
                  ccFrame.Refresh();
                  backGround.SetActive(true);
              }
            }
        }


        //Bar类
        //左
        //右
        //上
        //下
        if (_name == "VLeftValue" || _name == "VRightValue" || _name == "HUpValue" || _name == "HDownValue" || _name=="ArcHUpValue") {
            //获取点击物体的上两级父物体
            GameObject FatherObj = VirtualCCHelper.CurrentGameObject.transform.parent.parent.gameObject;
            // The five bar names, ArcHUpValue included, share this path. FatherObj is again the
            // grandparent of the selected object and must exist.
            if (FatherObj == null) {
                return;
            }

            CCBase ccbase = null;

            bool bReturn = false;

            // Only values that cast to Frame are searched, through both VBarInfoList and
            // HBarInfoList. A bar label inside another kind is found only if that kind derives
            // from Frame.
            foreach (KeyValuePair<GameObject, CCBase> pair in VirtualCCHelper.ObjectScript) {
                Frame frame = pair.Value as Frame;
                if (frame != null) {
                    //VBarInfoList
                    for (int i = 0; i < frame.VBarInfoList.Count; i++) {
                        // The inner break leaves only the VBarInfoList loop. HBarInfoList is still
                        // scanned, but a match there can only set ccbase to the same entry again.
                        if (frame.VBarInfoList[i].AttachObject == FatherObj) {
                            ccbase = pair.Value;
                            bReturn = true;
                            break;
                        }
                    }

                    //HBarInfoList
                    for (int i = 0; i < frame.HBarInfoList.Count; i++) {
                        if (frame.HBarInfoList[i].AttachObject == FatherObj) {
                            ccbase = pair.Value;
                            bReturn = true;
                            break;
                        }
                    }
                }


                // The outer loop stops after the first frame that owns the label, and the rest of
                // the dictionary is skipped.
                if (bReturn)
                    break;
            }

            if (ccbase == null) {
                Debug.Log("CCModificationMgrView  GetBaseFrame Error!");
                return;
            }
            //获取需要修改的bar
            BarAncillaryData barAncillaryData = FatherObj.GetComponent<BarAncillaryData>();
            // LeftBar, RightBar, TopBar and DownBar are bundled in that order into the group the
            // bar ancillary panel edits.
            BarAncillaryGroup barAncillaryGroup = new BarAncillaryGroup(barAncillaryData.LeftBar,barAncillaryData.RightBar,barAncillaryData.TopBar,barAncillaryData.DownBar);

            ModiBarAncillary.SetActive(true);
            ModiBarAncillary.transform.GetComponent<RectTransform>().DOMoveX(Screen.width - ModiBarAncillary.GetComponent<RectTransform>().sizeDelta.x * 0.5f, 0.5f).OnComplete(() => { });
            CCUIBarAncillaryView ccBarAncillaryView = ModiBarAncillary.GetComponent<CCUIBarAncillaryView>();
            // The panel receives both the four bars and the owning frame found by the scan.
            ccBarAncillaryView.SetBarGroup(barAncillaryGroup,ccbase);
            ccBarAncillaryView.Refresh();
            backGround.SetActive(true);


        }

        //FrameTR 
        if (_name == "FrameTopHeightValue") {
            //获取点击物体的上两级父物体
            GameObject FatherObj = VirtualCCHelper.CurrentGameObject.transform.parent.parent.gameObject;
            if (FatherObj == null) {
                return;
            }


            // Only FrameTR and FrameCA are searched, by their vTopHeightInfoLabel. Here the break
            // sits right at each match, so the first owner found is used.
            CCBase ccbase = null;
            foreach (KeyValuePair<GameObject, CCBase> pair in VirtualCCHelper.ObjectScript) {

                if (pair.Value.TypeName == "FrameTR") {
                    FrameTR frame = pair.Value as FrameTR;
                    if (frame != null) {
                        if (frame.vTopHeightInfoLabel.AttachObject == FatherObj) {
                            ccbase = pair.Value;
                            break;
                        }
                    }
                }
                if (pair.Value.TypeName == "FrameCA") {
                    FrameCA frame = pair.Value as FrameCA;
                    if (frame != null) {
                        if (frame.vTopHeightInfoLabel.AttachObject == FatherObj) {
                            ccbase = pair.Value;
                            break;
                        }
                    }
                }
            }
            // Reached when neither a FrameTR nor a FrameCA owns the label. Other frame kinds are
            // never searched for this name.
            if (ccbase == null) {
                Debug.Log("CCModificationMgrView  GetBaseFrame Error!");
                return;
            }

            // The owner's ancillary panel opens, the same panel that an outer-value label opens
            // for these two kinds.
            if (ccbase.TypeName == "FrameTR") {
                FrameTR frame = ccbase as FrameTR;
                if (frame != null) {
                    ModiFrameTRAncillary.SetActive(true);
                    ModiFrameTRAncillary.transform.GetComponent<RectTransform>().DOMoveX(Screen.width - ModiFrameTRAncillary.GetComponent<RectTransform>().sizeDelta.x * 0.5f, 0.5f).OnComplete(() => { });
                    CCUIFrameTRAncillaryView ccFrame = ModiFrameTRAncillary.GetComponent<CCUIFrameTRAncillaryView>();
                    ccFrame.SetFrame(frame);
                    ccFrame.Refresh();
                    backGround.SetActive(true);
                }
            } else if (ccbase.TypeName == "FrameCA") {
                FrameCA frame = ccbase as FrameCA;
                if (frame != null) {
                    ModiFrameCAAncillary.SetActive(true);
                    ModiFrameCAAncillary.transform.GetComponent<RectTransform>().DOMoveX(Screen.width - ModiFrameCAAncillary.GetComponent<RectTransform>().sizeDelta.x * 0.5f, 0.5f).OnComplete(() => { });
                    CCUIFrameCAAncillaryView ccFrame = ModiFrameCAAncillary.GetComponent<CCUIFrameCAAncillaryView>();
                    ccFrame.SetFrame(frame);
                    ccFrame.Refresh();
                    backGround.SetActive(true);
                }
            }
        }
    }
    #endregion
}
