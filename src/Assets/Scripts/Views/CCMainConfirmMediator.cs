/*
 * Mediator that, once registered, calls Init on its injected confirm dialog view and does nothing
 * more.
 */
using UnityEngine;

namespace Assets.Scripts.Views
{
	public class CCMainConfirmMediator : strange.extensions.mediation.impl.Mediator
	{
		[Inject]
        public CCMainConfirmView ccMainConfirmView { get; set; }

		public override void OnRegister()
		{
            ccMainConfirmView.Init();
		}
	}
}
