/*
 * A MonoBehaviour with empty Start and Update and a private helper that reads a whole text file
 * into a string.
 */
using Assets.Scripts.Controllers;
using Newtonsoft.Json;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TestCode : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    string LoadFile(string fullPath)
    {
        FileInfo hFile = new FileInfo(fullPath);
        if (!hFile.Exists)
        {
            // A missing file returns the literal text "error" rather than throwing.
            return "error";
        }
        StreamReader sr = null;

        sr = File.OpenText(fullPath);

        string str = sr.ReadToEnd();

        sr.Close();

        sr.Dispose();

        return str;
    }
}
