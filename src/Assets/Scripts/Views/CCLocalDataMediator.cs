/*
 * Passes the local data view's remote-load and project-load signals on as the matching app-wide
 * signals, so other mediators can react to them. OnRegister calls the view's Init before it adds
 * the listeners.
 */
using Assets.Scripts.Signals;
using strange.extensions.mediation.impl;

namespace Assets.Scripts.Views
{
	public class CCLocalDataMediator : Mediator
	{
		[Inject]
		public CCLocalDataView ccLocalDataView { get; set; }
        [Inject]
        public MS_Main_DataLoad ms_Main_DataLoad { get; set; }
        //  连接mono 和 data 的signal
        [Inject]
        public MS_Main_RemotoDataLoad ms_Main_RemotoDataLoad { get; set; }
        [Inject]
        public MS_Main_ProjectDataLoad ms_Main_ProjectDataLoad { get; set; }

        public CCLocalDataMediator() { }

		public override void OnRegister() {
		    ccLocalDataView.Init();


            ccLocalDataView.RemoteDataLoadSignal.AddListener(DoRemoteDataLoad);
            ccLocalDataView.ProjectDataLoadSignal.AddListener(DoProjectDataLoad);
        }

        /// <summary>
        /// 准备从db中读取 数据
        /// 思路：
        ///  首先触发db的 原图 读取功能
        /// </summary>
        void DoRemoteDataLoad()
        {
            // The factory map mediator listens for this signal and rebuilds its panel when its
            // view is active.
            ms_Main_RemotoDataLoad.Dispatch();
        }

        void DoDataLoad()
        {
            ms_Main_DataLoad.Dispatch();
        }

        void DoProjectDataLoad()
        {
            ms_Main_ProjectDataLoad.Dispatch();
        }
    }
}
