using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AnalysisScene : MonoBehaviour
{
    public string data;

    // Use this for initialization
    void Start()
    {
        Dictionary<string, string> dictionary = new Dictionary<string, string>();
        dictionary.Add("sceneName", data);

        // Reports the scene name from the inspector field under the key "sceneName" as a custom
        // "Scene" event.
        MtaService.TrackCustomKVEvent("Scene", dictionary);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ExitScene()
    { }
}
