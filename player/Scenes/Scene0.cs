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
                GameObject root = Engine.Root("LoginRoot", typeof(CCLoginRoot));
                // The login button carries the login script; the language label switches on a double click.
                Add(root, "LoginBtn", typeof(Button), typeof(LevelSelect), typeof(LoginIdentify));
                Add(root, "Language", typeof(Button), typeof(MultiClickMgr));
            };
        }

        private static void Add(GameObject parent, string name, params System.Type[] components)
        {
            GameObject go = parent.transform.Find(name).gameObject;
            foreach (System.Type t in components)
            {
                go.AddComponent(t);
            }
        }
    }
}
