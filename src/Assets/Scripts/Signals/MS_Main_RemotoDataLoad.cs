/*
 * Parameterless signal MS_Main_RemotoDataLoad; listeners receive no data from it.
 */
using strange.extensions.signal.impl;

namespace Assets.Scripts.Signals
{
    public class MS_Main_RemotoDataLoad : Signal
    {
    }
}
