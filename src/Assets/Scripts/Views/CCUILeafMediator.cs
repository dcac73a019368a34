namespace Assets.Scripts.Views
{
    /// <summary>
    /// Relays CCUILeafView: its edit as a command, background click and return.
    /// </summary>
    public class CCUILeafMediator : CCUIPanelMediator
    {
        [Inject]
        public CCUILeafView ccUILeafView { get; set; }

        public override void OnRegister()
        {
            Relay(ccUILeafView);
            ccUILeafView.ClickSignal.AddListener(DoClick);
        }
    }
}
