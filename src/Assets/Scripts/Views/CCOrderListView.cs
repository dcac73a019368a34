using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// List of the local orders (OrderDB.LocalOrderList).
    /// </summary>
    public class CCOrderListView : View
    {
        public Signal ProjectDataChangedSignal = new Signal();
    }
}
