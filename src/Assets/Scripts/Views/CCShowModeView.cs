/*
 * Switches the editor between a 2D and a 3D display and toggles the rotation of corner pieces.
 * Init caches components, wires the 2D, 3D and corner buttons, and puts the scene in 2D with
 * corners off. Later clicks change VirtualCCHelper.MCCShowMode and VirtualCCHelper.LoadCorner for
 * other code to read. Each mode switch raises UpdateBarSignal, which the mediator relays as
 * MS_UpdateBar, and a short moment later posts an EnterMode notification through
 * NotificationCenter. Corner rotation walks the corner bar groups of the frame with id 0 and
 * recurses into the frames nested in them.
 */
using strange.extensions.mediation.impl;
using Assets.Scripts.Comm;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Interface;
using UnityEngine.UI;
using strange.extensions.signal.impl;

namespace Assets.Scripts.Views
{
    public class CCShowModeView : View
    {

        internal void Init()
        {
            // DoTwoMode repeats this lookup if no MAINDXFREAD was found here.
            mainDxfRead = ProfileGroup.GetComponent<MAINDXFREAD>();

            twoBtn = TwoObject.GetComponent<Button>();
            threeBtn = ThreeObject.GetComponent<Button>();
            cornerBtn = LoadCorner.GetComponent<Button>();
            if (twoBtn != null)
                twoBtn.onClick.AddListener(DoTwoMode);
            if (threeBtn != null)
                threeBtn.onClick.AddListener(DoThreeMode);
            if (cornerBtn != null)
                cornerBtn.onClick.AddListener(DoLoadCorner);
            twoImg = TwoObject.GetComponent<Image>();
            threeImg = ThreeObject.GetComponent<Image>();
            threeCamera = ThreeDCameraObject.GetComponent<Camera>();

            if (loadCornerText == null)
            {
                // If LoadCorner itself has no Text, RefrenshCorner falls back to searching its
                // children.
                loadCornerText = LoadCorner.GetComponent<Text>();
            }
            // Corner rotation starts off, and RefrenshCorner applies that state to the frame tree
            // before the 2D setup.
            loadCorner = false;
            RefrenshCorner();
            InitTwoMode();
        }
        public GameObject ThreeDCameraObject;
        public GameObject MaskObject;
        public GameObject TwoObject;
        public GameObject ThreeObject;
        public Sprite UnSelectSprite;
        public Sprite SelectSprite;
        Button twoBtn;
        Button threeBtn;
        Image twoImg;
        Image threeImg;
        Camera threeCamera;

        Button cornerBtn;
        public GameObject LoadCorner;
        Text loadCornerText;
        public GameObject LoadProfile;
        public GameObject LoadProfileColor;

        public GameObject ProfileGroup;
        MAINDXFREAD mainDxfRead;
        /// <summary>
        /// Current corner-toggle state; RefrenshCorner mirrors it into VirtualCCHelper.LoadCorner.
        /// </summary>
        bool loadCorner;

        void DoThreeMode()
        {
            // Clicking the mode that is already active does nothing, so the bar update and
            // notification are not repeated.
            if (VirtualCCHelper.MCCShowMode == ShowMode.ThreeDMode)
            {
                return;
            }
            // Entering either mode turns corner rotation off and resets every SideCorner to its
            // unrotated pose.
            loadCorner = false;
            RefrenshCorner();
            twoImg.sprite = UnSelectSprite;
            threeImg.sprite = SelectSprite;
            VirtualCCHelper.MCCShowMode = ShowMode.ThreeDMode;
            ThreeDCameraObject.SetActive(true);
            // Depth 2 makes the 3D camera render after cameras of lower depth, so its image lies
            // on top; 2D mode drops it back to 0 and disables it.
            threeCamera.depth = 2;
            RenderSettings.reflectionIntensity = 0.85f;
            MaskObject.SetActive(true);

            LoadProfile.SetActive(true);
            // The corner toggle is offered only in 2D mode; 3D mode shows the profile loader
            // instead.
            LoadCorner.SetActive(false);
            UpdateUI();
            StartCoroutine(SendThreeModeMessage());
        }

        void DoTwoMode()
        {
            if (VirtualCCHelper.MCCShowMode == ShowMode.TwoDMode)
            {
                return;
            }
            loadCorner = false;
            RefrenshCorner();
            twoImg.sprite = SelectSprite;
            threeImg.sprite = UnSelectSprite;
            VirtualCCHelper.MCCShowMode = ShowMode.TwoDMode;
            threeCamera.depth = 0;
            ThreeDCameraObject.SetActive(false);
            RenderSettings.reflectionIntensity = 0;
            MaskObject.SetActive(false);
            LoadProfile.SetActive(false);
            LoadCorner.SetActive(true);
            if (mainDxfRead == null)
                mainDxfRead = ProfileGroup.GetComponent<MAINDXFREAD>();
            if (mainDxfRead != null)
                mainDxfRead.CloseProfile();
            // The model goes back to its scene place before the labels are rebuilt where its parts stand.
            ThreeModeMgr threeModeMgr = VirtualCCHelper.RootGroupObject.GetComponent<ThreeModeMgr>();
            if (threeModeMgr != null)
                threeModeMgr.GoHome();
            UpdateUI();
            StartCoroutine(SendTwoModeMessage());
        }

        void DoLoadCorner()
        {
            // Each click flips the toggle; RefrenshCorner then rotates or resets the corners to
            // match.
            loadCorner = !loadCorner;
            if (loadCornerText == null)
            {
                loadCornerText = LoadCorner.GetComponentInChildren<Text>();
            }
            RefrenshCorner();
        }

        void RefrenshCorner()
        {
            VirtualCCHelper.LoadCorner = loadCorner;
            if (loadCornerText == null)
            {
                loadCornerText = LoadCorner.GetComponentInChildren<Text>();
            }
            if (loadCorner)
            {
                loadCornerText.color = VirtualCCHelper.SelectColor;
                // The frame with id 0 is the entry point; nested frames are reached by recursing
                // through the corner groups' FrameList.
                Frame tmpFrame = VirtualCCHelper.GetCCBaseByID(0) as Frame;
                if (tmpFrame != null)
                {
                    UpdateChildLeftRot(tmpFrame);
                    UpdateChildRightRot(tmpFrame);
                }
            }
            else
            {
                loadCornerText.color = VirtualCCHelper.UnSelectColor;
                Frame tmpFrame = VirtualCCHelper.GetCCBaseByID(0) as Frame;
                if (tmpFrame != null)
                {
                    ResetUpdateChildRot(tmpFrame);
                }
            }
        }

        /// <summary>
        /// Sets the same visual state as DoTwoMode, but without the already-2D guard, profile
        /// closing, GoHome or the EnterMode notification; Init calls it.
        /// </summary>
        void InitTwoMode()
        {
            loadCorner = false;
            RefrenshCorner();
            twoImg.sprite = SelectSprite;
            threeImg.sprite = UnSelectSprite;
            VirtualCCHelper.MCCShowMode = ShowMode.TwoDMode;
            threeCamera.depth = 0;
            ThreeDCameraObject.SetActive(false);
            RenderSettings.reflectionIntensity = 0;
            MaskObject.SetActive(false);
            LoadProfile.SetActive(false);
            LoadCorner.SetActive(true);
            UpdateUI();
        }

        public Signal UpdateBarSignal = new Signal();

        void UpdateUI()
        {
            UpdateBarSignal.Dispatch();
        }

        /// <summary>
        /// Sets each right-hand SideCorner to +CornerAngle about Y, e.g. 30 gives Euler(0, 30, 0),
        /// then recurses into every frame in that group.
        /// </summary>
        void UpdateChildRightRot(Frame _baseFrame)
        {
            _baseFrame.CornerBarRightList.ForEach(delegate (CornerBarGroup x) {
                if (x != null)
                {
                    Transform tmpTrans = x.AttachObject.transform.Find("SideCorner");
                    if (tmpTrans != null)
                    {
                        tmpTrans.transform.localRotation = Quaternion.Euler(0, x.CornerAngle, 0);
                    }
                }
                x.FrameList.ForEach(delegate (CCBase frame){
                    Frame tframe = frame as Frame;
                    if (tframe != null)
                    {
                        UpdateChildRightRot(tframe);
                    }
                });
            });
        }

        void UpdateChildLeftRot(Frame _baseFrame)
        {
            // Left-hand groups mirror the right side with the negated angle, so an angle of 30
            // gives Euler(0, -30, 0).
            _baseFrame.CornerBarLeftList.ForEach(delegate (CornerBarGroup x) {
                if (x != null)
                {
                    Transform tmpTrans = x.AttachObject.transform.Find("SideCorner");
                    if (tmpTrans != null)
                    {
                        tmpTrans.transform.localRotation = Quaternion.Euler(0, -x.CornerAngle, 0);
                    }
                }
                x.FrameList.ForEach(delegate (CCBase frame) {
                    Frame tframe = frame as Frame;
                    if (tframe != null)
                    {
                        UpdateChildLeftRot(tframe);
                    }
                });
            });
        }

        void ResetUpdateChildRot(Frame _baseFrame)
        {
            // The reset walks CornerBarTotalList rather than the left and right lists, and sets
            // each SideCorner back to identity.
            _baseFrame.CornerBarTotalList.ForEach(delegate (CornerBarGroup x) {
                if (x != null)
                {
                    Transform tmpTrans = x.AttachObject.transform.Find("SideCorner");
                    if (tmpTrans != null)
                    {
                        tmpTrans.transform.localRotation = Quaternion.identity;
                    }
                }
                x.FrameList.ForEach(delegate (CCBase frame) {
                    Frame tframe = frame as Frame;
                    if (tframe != null)
                    {
                        ResetUpdateChildRot(tframe);
                    }
                });
            });
        }

        IEnumerator SendThreeModeMessage()
        {
            // WaitForSeconds counts scaled time, so EnterMode is posted after this frame's mode
            // change and bar update, and a time scale of 0 would hold it back.
            yield return new WaitForSeconds(0.05f);
            NotificationCenter.DefaultCenter().PostNotification(this, "EnterMode", "ThreeMode");
        }

        IEnumerator SendTwoModeMessage()
        {
            yield return new WaitForSeconds(0.05f);
            NotificationCenter.DefaultCenter().PostNotification(this, "EnterMode", "TwoMode");
        }
    }
}
