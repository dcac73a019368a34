using Assets.Scripts.Comm;
using UnityEngine;
using UnityEngine.SceneManagement;

public class CtrBtnMgr : MonoBehaviour
{
    public GameObject ResetConfirmObject;
    private ResetConfirmManager resetConfirmManager;

    // Use this for initialization
    void Awake()
    {
        resetConfirmManager = ResetConfirmObject.GetComponent<ResetConfirmManager>();
        ResetConfirmObject.SetActive(false);

        // Runs on every scene load, including the reload triggered below, so each load starts from
        // empty edit state.
        CleanData();
    }



    // Update is called once per frame
    void Update()
    {

    }
    public void DoExit()
    {
        Application.Quit();
    }
    public void DoReload()
    {
        ResetConfirmObject.SetActive(true);

        if (resetConfirmManager == null)
        {
            resetConfirmManager = ResetConfirmObject.GetComponent<ResetConfirmManager>();
        }
        if (resetConfirmManager != null)
        {
            // The scene is reloaded only when the confirm dialog reports true. The handler takes
            // itself off at the answer, so a dialog cancelled and opened again runs one.
            System.Action<bool> onResetConfirm = null;
            onResetConfirm = value =>
            {
                resetConfirmManager.OnResetConfirm -= onResetConfirm;
                if (value)
                {
                    // 刷新时取消加载
                    VirtualCCHelper.CmdType = CommandType.None;
                    CleanData();
                    // Cleared so the reloaded scene does not reopen the previous file.
                    VirtualCCHelper.JsonFileName = null;
                    SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
                }
            };
            resetConfirmManager.OnResetConfirm += onResetConfirm;
        }
    }

    void CleanData()
    {
        VirtualCCHelper.undoList.Clear();
        VirtualCCHelper.redoList.Clear();
        VirtualCCHelper.ReleationMap.Clear();
        VirtualCCHelper.ObjectScript.Clear();
        VirtualCCHelper.DrawTree = null;
        // A fresh root with Data -1 replaces the old tree, so DrawTree is not left null after
        // cleaning.
        VirtualCCHelper.DrawTree = new BoTree<int>() { Data = -1 };
    }
}
