/*
 * Turns a confirmation panel's OK and Cancel clicks into one OnResetConfirm event carrying true or
 * false, then hides the panel. Both handlers raise the event before hiding, so subscribers run
 * while the panel is still visible.
 */
using Assets;
using DG.Tweening;
using System;
using UnityEngine;

public class ResetConfirmManager : MonoBehaviour
{
    public UnityEngine.UI.Button button_Ok;
    public UnityEngine.UI.Button button_Cancel;
    void Awake()
    {
        try
        {
            // Unassigned buttons are skipped, so a panel may offer only one of them.
            if (button_Ok != null)
            {
                button_Ok.onClick.AddListener(() => {
                    OnButtonOk();
                });
            }
            if (button_Cancel != null)
            {
                button_Cancel.onClick.AddListener(() => {
                    OnButtonCancel();
                });
            }
        }
        catch (Exception ex)
        {
            Debug.LogError("Awake Error:" + ex);
        }
    }
    private void OnButtonCancel()
    {
        if (OnResetConfirm != null)
        {
            OnResetConfirm(false);
        }
        var canvasGroup = this.gameObject.GetComponent<CanvasGroup>();
        if (canvasGroup != null)
        {
            // With a CanvasGroup, the panel fades to zero alpha over half a second and is then
            // deactivated. Nothing here restores the alpha, so code that shows the panel again
            // must reset it.
            canvasGroup.DOFade(0, 0.5f).OnComplete(() => 
            {
                this.gameObject.SetActive(false);
            });
        }
        else
        {
            this.gameObject.SetActive(false);
        }
    }

    private void OnButtonOk()
    {
        if (OnResetConfirm != null)
        {
            OnResetConfirm(true);
        }
        var canvasGroup = this.gameObject.GetComponent<CanvasGroup>();
        if (canvasGroup != null)
        {
            canvasGroup.DOFade(0, 0.5f).OnComplete(() =>
            {
                this.gameObject.SetActive(false);
            });
        }
        else
        {
            this.gameObject.SetActive(false);
        }
    }

    public event Action<bool> OnResetConfirm;

}
