/*
 * Resets the shared drawing state in VirtualCCHelper, then starts a load through ccCenterView. It
 * uses the JSON file load when a file name is set, otherwise the KJL data load when that flag is
 * true. If neither holds, only the reset happens.
 */
using Assets.Scripts.Comm;
using strange.extensions.command.impl;
using strange.extensions.context.api;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Assets.Scripts.Controllers
{
    /// <summary>
    /// 在Unity里挂载接口
    /// </summary>
    public class CCInitCommand : Command
    {
        [Inject(ContextKeys.CONTEXT_VIEW)]
        public GameObject contextView { get; set; }

        public override void Execute()
        {
            // The reset runs before either load, so loading starts from empty undo/redo history,
            // maps and tree.
            CleanDrawCache();

            if (VirtualCCHelper.JsonFileName != null)
            {
                VirtualCCHelper.ccCenterView.Load();
            }
            else if (VirtualCCHelper.KJLData)
            {
                VirtualCCHelper.ccCenterView.LoadKJLData();
            }
        }

        private void Init()
        {
        }

        private void CleanDrawCache()
        {
            VirtualCCHelper.undoList.Clear();
            VirtualCCHelper.redoList.Clear();
            VirtualCCHelper.ReleationMap.Clear();
            VirtualCCHelper.ObjectScript.Clear();
            VirtualCCHelper.DrawTree = null;
            // A fresh root holding -1 replaces the old tree rather than leaving it null.
            VirtualCCHelper.DrawTree = new BoTree<int> { Data = -1 };
        }
    }
}
