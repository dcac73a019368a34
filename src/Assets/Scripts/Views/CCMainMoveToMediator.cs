/*
 * Mediator that calls Init on its injected move-to view when it is registered.
 */
using UnityEngine;

namespace Assets.Scripts.Views
{
	public class CCMainMoveToMediator : strange.extensions.mediation.impl.Mediator
	{
		[Inject]
        public CCMainMoveToView ccMainMoveToView { get; set; }

		public override void OnRegister()
		{
            ccMainMoveToView.Init();
		}
	}
}
