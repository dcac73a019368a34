/*
 * Drives a left-side menu with two tabs, a draw-tool panel and a color-tool panel. Init snaps the
 * menu to its open or hidden x position, wires each draw-tool button to a single-selection yellow
 * highlight, schedules LoadColor half a second later and opens the draw tab. LoadColor fills the
 * shared VirtualCCHelper.TextureDicDB with cached swatch textures, one coroutine per color entry,
 * keyed by list index. DoDrawTool and DoColorTool switch tabs, guarded by currentMode.
 */
using Assets.Scripts.Comm;
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Assets.Scripts.Views
{
    public class CCLeftMenuMgrView : strange.extensions.mediation.impl.View
    {
        /// <summary>
        /// Last highlighted draw-tool button image; DoBtnClick returns it to white before
        /// highlighting the next one.
        /// </summary>
        private Image preImage;
        public GameObject DrawTool;
        public GameObject ColorTool;

        public Image DrawToolImage;
        public Image ColorToolImage;


        /// <summary>
        /// True places the menu at showXPos, false at x -380; flipped by DoBtnShowClicked.
        /// </summary>
        bool openFlag = true;

        /// <summary>
        /// Stays -1 unless VirtualCCHelper.isIphoneX, in which case Init sets it to 32.
        /// </summary>
        private float showXPos = -1;

        /// <summary>
        /// -1 until the first tab switch, then 0 for the draw tab and 1 for the color tab; starting
        /// at -1 lets the DoDrawTool call at the end of Init go through.
        /// </summary>
        private int currentMode = -1;

        public void Init()
        {
            // If any panel or tab image is unassigned nothing is set up: no position, no button
            // listeners, no color loading and no tab.
            if (DrawTool == null || ColorTool == null || DrawToolImage==null || ColorToolImage==null)
                return ;

            if (VirtualCCHelper.isIphoneX)
            {
                showXPos = 32;
            }
            
            // The 0.05 s tween places the menu almost at once; later toggles animate over 0.5 s.
            this.gameObject.GetComponent<RectTransform>().DOMoveX(openFlag ? showXPos : -380, 0.05F);


            Button[] btns = DrawTool.GetComponentsInChildren<Button>();

            foreach (var btn in btns)
            {
                // Declared inside the loop so each listener closure keeps its own button.
                var target = btn.gameObject;

                // The button named ShowBtn is left out so it never takes the selection highlight.
                if (target != null && target.name != "ShowBtn")
                {
                    btn.onClick.AddListener(() =>
                    {
                        DoBtnClick(target);
                    });
                }
            }


            Invoke("LoadColor",0.5F);

            DoDrawTool();
        }


        void LoadColor()
        {
            // Cleared first so textures from an earlier load do not stay under indices of the
            // current list.
            VirtualCCHelper.TextureDicDB.Clear();
            try
            {
                if (VirtualCCHelper.CurrentERPColorData != null)
                {
                    for (int i = 0; i < VirtualCCHelper.CurrentERPColorData.dataList.Count; ++i)
                    {
                        // Each cache file sits in the ColorCache folder under JsonFolderPath and
                        // is named by the hash code of the entry's url.
                        string cacheFilePath = VirtualCCHelper.JsonFolderPath + "ColorCache/" + VirtualCCHelper.CurrentERPColorData.dataList[i].url.GetHashCode();
                        // The loads run side by side and finish in any order, which is why each
                        // texture is stored under its index i; a missing or unreadable file leaves
                        // its index absent.
                        StartCoroutine(LoadColorCache(cacheFilePath,i));
                    }
                }
            }
            catch (Exception e)
            {
                Debug.Log(e.ToString());
            }
        }

        private IEnumerator LoadColorCache(string _path,int i)
        {
            string path = "file://" + _path;
            WWW www = new WWW(path);
            yield return www;
            if (www != null && string.IsNullOrEmpty(www.error) && www.texture != null)
            {
                // If the index is already present, the texture stored first is kept.
                if(!VirtualCCHelper.TextureDicDB.ContainsKey(i))
                    VirtualCCHelper.TextureDicDB.Add(i, www.texture);
            }
        }

        private IEnumerator LoadColorCache(FileSystemInfo[] files, int i)
        {
            string path = "file://" + files[i].FullName;
            WWW www = new WWW(path);
            yield return www;
            if (www != null && string.IsNullOrEmpty(www.error) && www.texture != null)
            {
                if(!VirtualCCHelper.TextureDicDB.ContainsKey(i))
                    VirtualCCHelper.TextureDicDB.Add(i, www.texture);
            }
        }



        public void DoBtnShowClicked()
        {
            openFlag = !openFlag;

            UpdateDrawTool();
        }


        void UpdateDrawTool()
        {
            this.gameObject.GetComponent<RectTransform>().DOMoveX(openFlag ? showXPos : -380,0.5F);
        }

        void DoBtnClick(GameObject buttonObject)
        {
            Image image = buttonObject.GetComponent<Image>();

            // Only buttons with an Image take part: the previous one goes back to white and this
            // one turns yellow (1, 1, 0, 1).
            if (image != null)
            {
                if (preImage != null)
                {
                    preImage.color = Color.white;
                }

                image.color = new Color(1, 1, 0, 1);

                preImage = image;
            }
        }

        public void ResetDrawTool()
        {
            Button[] btns = DrawTool.GetComponentsInChildren<Button>();

            foreach (var btn in btns)
            {
                var target = btn.gameObject;

                if (target != null && target.name != "ShowBtn")
                {
                    Image image = target.GetComponent<Image>();

                    if (image != null)
                    {
                        image.color = Color.white;

                        // After the loop preImage refers to the last image reset, so the next
                        // click first whitens that already-white image.
                        preImage = image;
                    }
                }
            }
        }

        public void DoDrawTool()
        {
            // Returning early when the draw tab is already open skips setting the panels and tab
            // colors again.
            if (currentMode == 0)
                return;


            currentMode = 0;

            DrawTool.SetActive(true);
            ColorTool.SetActive(false);

            // The active tab image is tinted orange (1, 0.5, 0.3) and the other set to white;
            // DoColorTool mirrors this.
            DrawToolImage.color = new Color(1, 0.5F, 0.3F, 1);
            ColorToolImage.color = new Color(1, 1, 1, 1);
        }

        public void DoColorTool()
        {
            if (currentMode == 1)
                return;

            currentMode = 1;
            DrawTool.SetActive(false);
            ColorTool.SetActive(true);

            DrawToolImage.color = new Color(1, 1, 1, 1); ;
            ColorToolImage.color = new Color(1, 0.5F, 0.3F, 1);



        }
        
    }
}
