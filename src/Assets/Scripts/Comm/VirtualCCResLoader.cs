using System.Collections;
using UnityEngine;
using System.Reflection;  // 需要引进反射命名空间  
#if UNITY_ANDROID || UNITY_IPHONE
using System.Net.NetworkInformation;
#endif
using System.Collections.Generic;
namespace Assets.Scripts.Comm
{
    public static class VirtualCCResLoader
    {
        public static WWW DownloadSync(string path, WWWForm form = null)
        {
            WWW www;
            if (form != null)
            {
                www = new WWW(path, form);
            }
            else
            {
                www = new WWW(path);
            }            
            YieldToStop(www);
            return www;
        }

        private static void YieldToStop(WWW www)
        {
            IEnumerator ie = DownloadEnumerator(www);
            while (ie.MoveNext()) { }
        }

        private static IEnumerator DownloadEnumerator(WWW www)
        {
            while (!www.isDone)
            {
            }
            yield return www;
        }
    }
}
