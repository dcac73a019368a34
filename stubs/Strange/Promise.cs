// Stand-in for StrangeIoC's promise namespaces: src imports them and uses nothing from them (empty).
namespace strange.extensions.promise.api { internal static class Placeholder { } }
namespace strange.extensions.promise.impl { internal static class Placeholder { } }
