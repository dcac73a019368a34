/*
 * Hooks the about view up to its mediator. When the mediator registers, it calls the view's Init,
 * which does nothing here.
 */
using Assets.Scripts.Signals;
using strange.extensions.mediation.impl;

namespace Assets.Scripts.Views
{
    public class CCAboutMediator : Mediator
    {
        [Inject]
        public CCAboutView ccAboutView { get; set; }
        

        public CCAboutMediator() { }

        public override void OnRegister()
        {
            ccAboutView.Init();
        }
    }
}
