/*
 * Mediator that calls Init on its injected import dialog view when it is registered.
 */
using UnityEngine;

namespace Assets.Scripts.Views
{
	public class CCMainImportMediator : strange.extensions.mediation.impl.Mediator
	{
		[Inject]
        public CCMainImportView ccMainImportView { get; set; }

		public override void OnRegister()
		{
            ccMainImportView.Init();
		}
	}
}
