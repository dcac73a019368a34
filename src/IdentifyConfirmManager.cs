using System;
using UnityEngine.UI;

/// <summary>
/// The login's message popup (IdentifyTimeConfirm prefab): shows a text and reports OK or Cancel
/// through OnIdentifyConfirm, then hides itself as ResetConfirmManager does.
/// </summary>
public class IdentifyConfirmManager : ResetConfirmManager
{
    public Text label;

    public void UpdateLabel(string value)
    {
        label.text = value;
    }

    public event Action<bool> OnIdentifyConfirm
    {
        add { OnResetConfirm += value; }
        remove { OnResetConfirm -= value; }
    }
}
