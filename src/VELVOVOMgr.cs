using UnityEngine;
using UnityEngine.UI;

public class VELVOVOMgr : MonoBehaviour
{
    public Image background;
    public Sprite bgZALVOVAN;
    public Sprite bgVELVOVO;
    public GameObject logoGameObject;

    // Use this for initialization
    void Awake()
    {
        // Default branding is set in Awake so it shows before Start checks the saved server.
        logoGameObject.SetActive(true);
        background.sprite = bgZALVOVAN;
    }
    void Start()
    {
        string serverIP = PlayerPrefs.GetString("ServerIP", string.Empty);
        string serverName = PlayerPrefs.GetString("ServerName", string.Empty);
        // Only a saved server named exactly "Wincc_shanxipelvofen" switches to the alternate
        // background and hides the logo.
        if (serverIP.Length > 0 && serverName.Length > 0)
        {
            if (serverName == "Wincc_shanxipelvofen")
            {
                logoGameObject.SetActive(false);
                background.sprite = bgVELVOVO;
            }
        }



    }

    // Update is called once per frame
    void Update()
    {

    }
}
