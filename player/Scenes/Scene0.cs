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
                // The context first, so that the views of the scene find it; the language object before
                // the language button that MultiClickMgr wires to it.
                GameObject login = Engine.Root("Login", typeof(CCLoginRoot), typeof(InitPath));
                Engine.Root("I2Languages", typeof(SetLanguage), typeof(DefaultLanguage));
                Engine.Root("LanguageBtn", typeof(Button), typeof(MultiClickMgr)).transform.SetParent(login.transform);
                Engine.Root("LoginBtn", typeof(Button), typeof(LevelSelect), typeof(LoginIdentify)).transform.SetParent(login.transform);
                Engine.Root("LoadMain", typeof(Canvas), typeof(LoadingScene));
            };
        }
    }
}
