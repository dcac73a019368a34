/*
 * Reads network settings once from an XML file in Application.dataPath and exposes the IP, port
 * and socket-enable flag through getters, using a lazily created shared instance.
 */
using System;
using UnityEngine;
using System.Xml;


public class NetworkConfig
{
    public string networtFileName = "NetworkConfig.xml";
    private string ip;
    private bool socketEnable;
    
    private int port;
    private XmlDocument doc;


    public NetworkConfig()
    {
        doc = new XmlDocument();
        // With a null resolver, loading does not fetch external resources such as DTDs.
        doc.XmlResolver = null;
        string path = (Application.dataPath + "\\" + networtFileName);
        doc.Load(path);
        InitXML();
    }

    private static NetworkConfig instance;
    public static NetworkConfig GetInstance()
    {
        if (instance == null)
        {
            instance = new NetworkConfig();
        }
        return instance;
    }    

    /// <summary>
    /// Any failure is swallowed, leaving later fields at their defaults. A bad PORT keeps ip set
    /// but leaves port 0 and socketEnable false.
    /// </summary>
    private void InitXML()
    {
        try
        {
            XmlNode node = null;
            XmlElement ele = null;
            node = doc.SelectSingleNode("/Configuration/Network");
            ele = (XmlElement)node;
            ip = ele.GetAttribute("IP");
            var portValue = ele.GetAttribute("PORT");
            port = int.Parse(portValue);
            var enable = ele.GetAttribute("ENABLE");
            socketEnable = bool.Parse(enable); 
        }
        catch (Exception)
        {
        }
    }

    public bool GetSocketEnable()
    {
        return socketEnable;
    }

    public string GetIp()
    {
        return ip;
    }

    public int GetPort()
    {
        return port;
    }
}
