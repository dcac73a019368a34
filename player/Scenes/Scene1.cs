// Scene 1 (main) of the player's scene table: the root objects that nothing in the code reaches by a field or a lookup.
using System.Linq;
using System.Reflection;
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
            Engine.Scenes[1] = () =>
            {
                Build();
                // The factory library sync's progress screen: scene 1 only, as a factory user's scene 3 runs no sync.
                Engine.Root("SyncServerData", typeof(Canvas), typeof(SyncServerData));
            };
        }

        // Scene 3, the factory form of the main scene, holds the same objects.
        public static void Build()
        {
            Engine.Root("LoadMain", typeof(Canvas), typeof(LoadingScene));
            // The context root is built inactive with the views as its children, so that its Awake
            // finds them all.
            GameObject root = Engine.Root("CCMainRoot");
            root.SetActive(false);
            GameObject gui = Child<CCMainView>(root, "GUI").gameObject;
            gui.AddComponent<LevelSelect>();
            CCMainView main = gui.GetComponent<CCMainView>();
            // The filter boxes are input fields, which the views read only when a filter is applied.
            Child<CCProjectsMgrView>(main.projectGameObject, "ProjectsMgr").filterStrGameObject.GetComponent<InputField>();
            Child<CCProjectDBView>(main.projectGameObject, "ProjectDB");
            Child<CCMapsMgrView>(main.mapGameObject, "MapsMgr").filterStrGameObject.GetComponent<InputField>();
            OwnButtons(Child<CCMapDBView>(main.mapGameObject, "MapDB"));
            Child<CCFactoryMapDBView>(main.mapGameObject, "FactoryMapDB");
            CCMineView mine = main.mineViewGameObject.AddComponent<CCMineView>();
            Hidden(mine.orderListViewGameObject, typeof(CCOrderListView));
            var mainOrders = (CCMainOrderListView)Hidden(mine.myorderListViewGameObject, typeof(CCMainOrderListView));
            Hidden(mine.settingViewGameObject, typeof(CCSettingView));
            // A field that shows or hides a page or a panel is that page.
            Same(ref mainOrders.mainOrderObject, mainOrders.gameObject);
            var order = (CCUISaveView)Hidden(main.orderUIGameObject, typeof(CCUISaveView));
            Same(ref order.orderListViewGameObject, mine.orderListViewGameObject);
            Same(ref main.remoteGameObject, main.remoteDataMgr.gameObject);
            Child<CCLocalDataView>(root, "LocalData");
            Child<CCInfoCenterView>(root, "InfoCenter");
            OwnButtons(main);
            OwnButtons(main.qrSaner);
            OwnButtons(main.remoteDataMgr);
            root.AddComponent<CCMainRoot>();
            root.SetActive(true);
        }

        private static T Child<T>(GameObject parent, string name) where T : Component
        {
            GameObject go = Engine.Root(name, typeof(T));
            go.transform.SetParent(parent.transform);
            return go.GetComponent<T>();
        }

        // The scene's buttons are apart: a button field that a placeholder shares with another view gets its own.
        private static void OwnButtons(Component view)
        {
            foreach (FieldInfo field in view.GetType().GetFields().Where(f => f.FieldType == typeof(Button)))
            {
                var button = (Button)field.GetValue(view);
                if (button == null || !button.transform.IsChildOf(view.transform))
                {
                    field.SetValue(view, Child<Button>(view.gameObject, field.Name));
                }
            }
        }

        // A page that a button shows: its view registers when it is first shown.
        private static Component Hidden(GameObject go, System.Type view)
        {
            go.SetActive(false);
            return go.AddComponent(view);
        }

        // A field whose placeholder stands beside the scene's object gets that object.
        private static void Same(ref GameObject field, GameObject scene)
        {
            Object.DestroyImmediate(field);
            field = scene;
        }
    }
}
