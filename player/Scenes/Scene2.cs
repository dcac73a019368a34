// Scene 2 (draw) of the player's scene table: the root objects that nothing in the code reaches by a field or a lookup.
using StandIn;

namespace Player
{
    public static class Scene2
    {
        public static void Fill()
        {
            Engine.Scenes[2] = () =>
            {
            };
        }
    }
}
