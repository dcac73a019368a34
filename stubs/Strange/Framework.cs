// Stand-in for StrangeIoC's framework namespaces: the binding that the injector, command and mediation binders share.
using System;

namespace strange.framework.api
{
    public interface IBinding
    {
        Type key { get; }
        Type concrete { get; }
    }
}

namespace strange.framework.impl
{
    public class Binding : strange.framework.api.IBinding
    {
        public Type key { get; private set; }
        public Type concrete { get; protected set; }

        public Binding(Type key, Type concrete)
        {
            this.key = key;
            this.concrete = concrete;
        }
    }
}
