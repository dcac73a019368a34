namespace Assets.Scripts.Views
{
    /// <summary>
    /// Relays CCUIDoubleLeafView: its edit as a command, background click and return.
    /// </summary>
    public class CCUIDoubleLeafMediator : CCUIPanelMediator
    {
        [Inject]
        public CCUIDoubleLeafView ccUIDoubleLeafView { get; set; }

        public override void OnRegister()
        {
            Relay(ccUIDoubleLeafView);
            ccUIDoubleLeafView.ClickSignal.AddListener(DoClick);
        }
    }
}
