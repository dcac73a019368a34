namespace Assets.Scripts.Views
{
    /// <summary>
    /// Relays CCUICornerBarGroupView: its edit as a command, background click and return.
    /// </summary>
    public class CCUICornerBarGroupMediator : CCUIPanelMediator
    {
        [Inject]
        public CCUICornerBarGroupView ccUICornerBarGroupView { get; set; }

        public override void OnRegister()
        {
            Relay(ccUICornerBarGroupView);
            ccUICornerBarGroupView.ClickSignal.AddListener(DoClick);
        }
    }
}
