/*
 * Restores the saved interface language on Awake, and toggles between Chinese and English when the
 * attached button is clicked twice in quick succession, saving the new choice to PlayerPrefs.
 */
using I2.Loc;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Comm;
using System;

public class MultiClickMgr : MonoBehaviour
{
    public SetLanguage setLanguage;

    void Awake()
    {
        VirtualCCHelper.LocalLanguage = PlayerPrefs.GetString("LocalLanguage", "Chinese");
        // Overrides the field initializer, which runs before Awake.
        isChinese = VirtualCCHelper.LocalLanguage == "Chinese";
        if (setLanguage == null)
        {
            GameObject i2Languages = GameObject.Find("I2Languages");
            if (i2Languages != null)
                setLanguage = i2Languages.GetComponent<SetLanguage>();
        }
        setLanguage._Language = VirtualCCHelper.LocalLanguage;
        setLanguage.ApplyLanguage();
        var button = this.GetComponent<Button>();
        var stream = button.onClick.AsObservable();
        // Clicks are buffered until 250 ms pass with no new click, and a burst of two or more
        // clicks triggers one toggle. For example, three quick clicks switch the language once,
        // and a single click does nothing.
        stream.Buffer(stream.Throttle(TimeSpan.FromMilliseconds(250))).Where(xs => xs.Count >= 2).Subscribe(xs =>
        {
            Debug.Log("Double Clicked");
            DoClick();
        });

    }

    bool isChinese = true;
    void DoClick()
    {
        if (setLanguage == null)
        {
            GameObject i2Languages = GameObject.Find("I2Languages");
            if (i2Languages != null)
                setLanguage = i2Languages.GetComponent<SetLanguage>();
        }
        if (isChinese)
        {
            setLanguage._Language = "English";
        }
        else
        {
            setLanguage._Language = "Chinese";
        }
        VirtualCCHelper.LocalLanguage = setLanguage._Language;
        PlayerPrefs.SetString("LocalLanguage", VirtualCCHelper.LocalLanguage);
        setLanguage.ApplyLanguage();

        // Flipped last, so the next double click picks the other language.
        isChinese = !isChinese;
    }


}
