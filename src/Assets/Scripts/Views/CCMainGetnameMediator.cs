/*
 * Mediator that, once registered, calls Init on its injected name-entry dialog view and does
 * nothing more.
 */
using UnityEngine;

namespace Assets.Scripts.Views
{
	public class CCMainGetnameMediator : strange.extensions.mediation.impl.Mediator
	{
		[Inject]
        public CCMainGetnameView ccMainGetnameView { get; set; }

		public override void OnRegister()
		{
            ccMainGetnameView.Init();
		}
	}
}
