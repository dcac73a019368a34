/*
 * Pressing T downloads a JSON list of design records and writes one QR code image for each design
 * name. Update starts the LoadServerData coroutine. That coroutine waits for the HTTP request,
 * deserializes the response and passes the names to the QRGenerate singleton. A failed or
 * timed-out request writes no file and logs nothing.
 */
using BestHTTP;
using Newtonsoft.Json;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class QRExample : MonoBehaviour
{


    // Start is called before the first frame update
    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.T))
        {
            StartCoroutine(LoadServerData());
        }
    }

    #region 并发现加载 DesignMobile JSON文件

    IEnumerator LoadServerData()
    {
        var request = new HTTPRequest(new System.Uri(Assets.Scripts.Comm.VirtualCCHelper.GetDesignMobileURL));
        request.Timeout = System.TimeSpan.FromSeconds(3);
        request.Send();
        // Yielding the started request coroutine suspends this one until the response arrives or
        // the three-second timeout ends the request.
        yield return StartCoroutine(request);
        if (request.Response != null && request.Response.IsSuccess)
        {
            string json = request.Response.DataAsText;
            List<Assets.Scripts.Comm.cc_design_mobile> getServerDataList = JsonConvert.DeserializeObject<List<Assets.Scripts.Comm.cc_design_mobile>>(json);
            var designNameList = getServerDataList.Select(item =>
            {
                return item.design_name;
            }).ToList();
            QRGenerate qrGenerate = QRGenerate.GetInstance();
            qrGenerate.Generate(designNameList);
            Debug.Log("Generate QR Success");
        }
    }
    #endregion
}
