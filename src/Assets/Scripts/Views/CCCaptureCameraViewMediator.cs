using strange.extensions.mediation.impl;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Calls Init on the capture camera view once it is registered.
    /// </summary>
    public class CCCaptureCameraViewMediator : Mediator
    {
        [Inject]
        public CCCaptureCameraView ccCaptureCameraView { get; set; }

        public override void OnRegister()
        {
            ccCaptureCameraView.Init();
        }
    }
}
