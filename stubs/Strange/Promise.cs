// Stand-in for StrangeIoC's promise namespaces: src imports them and uses nothing from them, so they only exist.
namespace strange.extensions.promise.api
{
    public interface IPromise
    {
    }
}

namespace strange.extensions.promise.impl
{
    public class Promise : strange.extensions.promise.api.IPromise
    {
    }
}
