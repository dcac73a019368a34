/*
 * Keeps the project design grid in step with two main-screen signals. A filter change rebuilds the
 * grid only while it is visible. A clear request with value 1 empties the grid's TargetGroup
 * through ComponentHelper.
 */
using Assets.Scripts.Comm;
using Assets.Scripts.Signals;
using strange.extensions.mediation.impl;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Connects CCProjectDBView to the project filter and clear signals.
    /// </summary>
    public class CCProjectDBMediator : Mediator
    {
        [Inject]
        public CCProjectDBView ccProjectDBView { get; set; }

        [Inject]
        public MS_Main_ProjectDataFilter ms_Main_ProjectDataFilter { get; set; }

        [Inject]
        public MS_Main_ClearDate ms_Main_ClearDate { get; set; }

        public override void OnRegister()
        {
            ms_Main_ProjectDataFilter.AddListener(DoDataFilter);
            ms_Main_ClearDate.AddListener(DoClearData);
        }

        /// <summary>
        /// Only value 1 clears this grid.
        /// </summary>
        void DoClearData(int value)
        {
            // Other values are ignored here, so the grid keeps its items.
            if (value == 1)
            {
                ComponentHelper.GetInstance().DestroyChild(ccProjectDBView.TargetGroup);
            }
        }

        void DoDataFilter()
        {
            // A hidden grid is not rebuilt, so it keeps its old items until a later filter change
            // arrives while it is shown.
            if (ccProjectDBView.isActiveAndEnabled)
            {
                ccProjectDBView.Refresh();
            }
        }
    }
}
