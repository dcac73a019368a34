/*
 * A strange Command whose Execute fetches the shared MtaManager and OssApi instances into private
 * fields and writes "Save" to the Unity log; the command's code does nothing else with either
 * instance.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using strange.extensions.context.api;
using strange.extensions.command.impl;
using System.Security;
using System.Security.Cryptography;
using Assets.Scripts.Comm;
using Assets.Scripts.Interface;
using Assets.Scripts.ViewControllers;
using Assets.Scripts.Views;

namespace Assets.Scripts.Controllers
{
    public class CmdSave : Command
    {
        [Inject(ContextKeys.CONTEXT_VIEW)]
        public GameObject contextView { get; set; }

        private OssApi ossApi;
        private MtaManager mtaManager; 
        public CmdSave()
        {           
        }

        public override void Execute()
        {

            // Both fields are filled on every Execute, so the class relies on GetInstance rather
            // than injection for these two services.
            mtaManager = MtaManager.GetInstance();
            ossApi = OssApi.GetInstance();

            Debug.Log("Save");
        }
    }
}
