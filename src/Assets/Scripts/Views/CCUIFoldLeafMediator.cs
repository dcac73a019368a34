namespace Assets.Scripts.Views
{
    /// <summary>
    /// Relays CCUIFoldLeafView: its edit as a command, background click and return.
    /// </summary>
    public class CCUIFoldLeafMediator : CCUIPanelMediator
    {
        [Inject]
        public CCUIFoldLeafView ccUIFoldLeafView { get; set; }

        public override void OnRegister()
        {
            Relay(ccUIFoldLeafView);
            ccUIFoldLeafView.ClickSignal.AddListener(DoClick);
        }
    }
}
