// Namespaces that files import and take nothing from.
namespace Assets.Scripts.Model
{
}

namespace Assets.Scripts.Service
{
}

namespace Assets.Scripts.Bll
{
}

namespace Assets.Scripts.Cmd
{
}

namespace Assets.Scripts.ViewControllers
{
}

namespace Helpers
{
}
