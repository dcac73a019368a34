/*
 * Connects CCCenterView to application-wide signals: view signals are re-dispatched as global
 * signals, and global load, bar-update and command signals are forwarded to view methods.
 * OnRegister initialises the view before subscribing, so no forwarded call reaches it
 * uninitialised.
 */
using UnityEngine;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// CCor中间层Mediator脚本
    /// </summary>
    public class CCCenterMediator : strange.extensions.mediation.impl.Mediator
    {
        [Inject]
        public CCCenterView ccCenterView { get; set; }
        [Inject]
        public Signals.MS_CommandCtr ms_CommandCtr { get; set; }
        [Inject]
        public Signals.MS_UpdateBar ms_UpdateBar { get; set; }
        [Inject]
        public Signals.MS_LoadModel ms_LoadModel { get; set; }
        [Inject]
        public Signals.MS_Message ms_Message { get; set; }
        [Inject]
        public Signals.MS_Draw_Info ms_Main_Info { get; set; }
        [Inject]
        public Signals.MS_Draw_RenderSolraTro ms_Draw_RenderSolraTro { get; set; }
        /// <summary>
        /// The view is initialised before any listener is added, so incoming signals only ever
        /// reach an initialised view.
        /// </summary>
        public override void OnRegister()
        {
            ccCenterView.Init();
            ccCenterView.SignalMessage.AddListener(DoMessageSignal);
            ccCenterView.InfoSignal.AddListener(DoInfo);
            ccCenterView.CmdSignal.AddListener(DoCmd);
            ms_CommandCtr.AddListener(DoCommandCtr);
            ms_UpdateBar.AddListener(DoUpdateBar);
            ms_LoadModel.AddListener(DoLoadModel);
        }

        /// <summary>
        /// Only RenderSolraTro is forwarded. Save and Reload are accepted but do nothing here.
        /// </summary>
        private void DoCmd(CmdType _cmd)
        {
            // Only RenderSolraTro produces an outgoing signal; any other command is dropped.
            switch (_cmd)
            {
                case CmdType.Save:
                    
                    break;
                case CmdType.Reload:
                    
                    break;
                case CmdType.RenderSolraTro:
                    ms_Draw_RenderSolraTro.Dispatch();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Re-dispatches the view's info text on the global draw-info signal.
        /// </summary>
        private void DoInfo(string info)
        {
            ms_Main_Info.Dispatch(info);
        }

        private void DoMessageSignal(string message)
        {
            ms_Message.Dispatch(message);
        }

        private void DoLoadModel()
        {
            ccCenterView.Load();
        }

        private void DoUpdateBar()
        {
            ccCenterView.UpdateBar();
        }

        /// <summary>
        /// Passes the parameter object to the view unchanged.
        /// </summary>
        private void DoCommandCtr(Comm.BaseParameter paramterObj)
        {
            ccCenterView.DoCommandCtr(paramterObj);
        }
    }
}
