// Stand-in: namespaces of outside libraries (DestMath, cn.bmob, Vectrosity) that src/ imports and uses nothing from.
namespace DestMath { internal static class Placeholder { } }
namespace DestMath.Dbg { internal static class Placeholder { } }
namespace DestMath.Smpl { internal static class Placeholder { } }
namespace DestMath.SWrap { internal static class Placeholder { } }
namespace cn.bmob.extensions { internal static class Placeholder { } }
namespace cn.bmob.io { internal static class Placeholder { } }
namespace Vectrosity { internal static class Placeholder { } }
