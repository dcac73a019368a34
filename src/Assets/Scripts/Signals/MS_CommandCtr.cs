/*
 * Signal carrying a BaseParameter; the element mediators forward view clicks through it.
 */
using Assets.Scripts.Comm;
using strange.extensions.signal.impl;

namespace Assets.Scripts.Signals
{
    public class MS_CommandCtr : Signal<BaseParameter>
    {
    }
}
