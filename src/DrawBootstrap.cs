/*
 * Scene entry for the drawing view. It copies the inspector-assigned scene objects, cameras and UI
 * raycasting components into static fields on VirtualCCHelper, then creates a CCContext with this
 * ContextView as its root. The two ancillary line objects are also moved if they are assigned.
 */
using Assets.Scripts.Comm;
using DG.Tweening;
using strange.extensions.context.impl;
using UnityEngine;
using UnityEngine.UI;

public class DrawBootstrap : ContextView
{
    public GameObject RootGroupObject;
    public GameObject EventObject;
    public GameObject UGUIObject;
    public GameObject BackgroundObject;
    public GameObject VAncillaryLineObject;
    public GameObject HAncillaryLineObject;
    public GameObject TotalCameraObject;
    public GameObject TDCameraObject;
    public GameObject CaptureCameraObject;

    public UnityEngine.EventSystems.EventSystem EventSystem;
    public GraphicRaycaster GraphicRaycaster;

    private void Awake()
    {
        InitGameObject();
        // The context starts up inside its constructor, running mapBindings and Launch, which
        // dispatches MS_Init. The helper fields are filled first so any startup code reading
        // VirtualCCHelper finds them set.
        context = new CCContext(this);
    }

    private void InitGameObject()
    {
        VirtualCCHelper.RootGroupObject = RootGroupObject;
        VirtualCCHelper.EventObject = EventObject;
        VirtualCCHelper.UGUIObject = UGUIObject;
        VirtualCCHelper.BackgroundObject = BackgroundObject;
        VirtualCCHelper.EventSystem = EventSystem;
        VirtualCCHelper.GraphicRaycaster = GraphicRaycaster;
        VirtualCCHelper.TotalCameraObject = TotalCameraObject;
        VirtualCCHelper.TDCameraObject = TDCameraObject;
        VirtualCCHelper.CaptureCameraObject = CaptureCameraObject;

        VirtualCCHelper.VAncillaryLineObject = VAncillaryLineObject;
        // Unassigned inspector fields are skipped, so either ancillary line object may be left
        // empty.
        if (VirtualCCHelper.VAncillaryLineObject != null)
        {
            // Starts a 0.1-second DOTween move of the object's world X position to -10.
            VirtualCCHelper.VAncillaryLineObject.transform.DOMoveX(-10f, 0.1f);
        }
        VirtualCCHelper.HAncillaryLineObject = HAncillaryLineObject;
        if (VirtualCCHelper.HAncillaryLineObject != null)
        {
            // Starts the matching 0.1-second move of the world Y position to -10.
            VirtualCCHelper.HAncillaryLineObject.transform.DOMoveY(-10f, 0.1f);
        }
    }
}
