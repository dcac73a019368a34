// Scene 1 (main) of the player's scene table: the root objects that nothing in the code reaches by a field or a lookup.
using Assets.Scripts.Views;
using StandIn;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static class Scene1
    {
        public static void Fill()
        {
            Engine.Scenes[1] = Build;
        }

        // Scene 3, the factory form of the main scene, holds the same objects.
        public static void Build()
        {
            Engine.Root("LoadMain", typeof(Canvas), typeof(LoadingScene));
            GameObject gui = Engine.Root("GUI", typeof(LevelSelect), typeof(CCMainView));
            CCMainView main = gui.GetComponent<CCMainView>();
            // The views are made before the context root, so its context mediates them.
            // The filter boxes are input fields, which the views read only when a filter is applied.
            Child<CCProjectsMgrView>(main.projectGameObject, "ProjectsMgr").filterStrGameObject.GetComponent<InputField>();
            Child<CCProjectDBView>(main.projectGameObject, "ProjectDB");
            Child<CCMapsMgrView>(main.mapGameObject, "MapsMgr").filterStrGameObject.GetComponent<InputField>();
            Child<CCMapDBView>(main.mapGameObject, "MapDB");
            Child<CCFactoryMapDBView>(main.mapGameObject, "FactoryMapDB");
            CCMineView mine = main.mineViewGameObject.AddComponent<CCMineView>();
            Hidden(mine.orderListViewGameObject, typeof(CCOrderListView));
            Hidden(mine.myorderListViewGameObject, typeof(CCMainOrderListView));
            Hidden(mine.settingViewGameObject, typeof(CCSettingView));
            Engine.Root("LocalData", typeof(CCLocalDataView));
            Engine.Root("InfoCenter", typeof(CCInfoCenterView));
            Engine.Root("CCMainRoot", typeof(CCMainRoot));
        }

        private static T Child<T>(GameObject parent, string name) where T : Component
        {
            GameObject go = Engine.Root(name, typeof(T));
            go.transform.SetParent(parent.transform);
            return go.GetComponent<T>();
        }

        // A page that the mine menu shows: its view registers when it is first shown.
        private static void Hidden(GameObject go, System.Type view)
        {
            go.SetActive(false);
            go.AddComponent(view);
        }
    }
}
