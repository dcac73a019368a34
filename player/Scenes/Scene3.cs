// Scene 3 (factory-main) of the player's scene table: the root objects that nothing in the code reaches by a field or a lookup.
using StandIn;

namespace Player
{
    public static class Scene3
    {
        public static void Fill()
        {
            Engine.Scenes[3] = Scene1.Build;
        }
    }
}
