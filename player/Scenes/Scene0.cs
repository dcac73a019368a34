// Scene 0 (login) of the player's scene table: the root objects that nothing in the code reaches by a field or a lookup.
using I2.Loc;
using StandIn;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static class Scene0
    {
        public static void Fill()
        {
            Engine.Scenes[0] = () =>
            {
                Engine.Root("I2Languages", typeof(SetLanguage));
                Engine.Root("InitPath", typeof(InitPath), typeof(DefaultLanguage));
                Engine.Root("LoadMain", typeof(Canvas), typeof(LoadingScene));
                Engine.Root("LoginRoot", typeof(CCLoginRoot));
            };
        }
    }
}
