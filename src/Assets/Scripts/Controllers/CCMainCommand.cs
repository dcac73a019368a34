/*
 * Declares a command that receives the context view by injection, but both its Execute and Init
 * bodies are empty, so running it does nothing.
 */
using Assets.Scripts.Comm;
using strange.extensions.command.impl;
using strange.extensions.context.api;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Assets.Scripts.Controllers
{
    public class CCMainCommand : Command
    {
        [Inject(ContextKeys.CONTEXT_VIEW)]
        public GameObject contextView { get; set; }

        public override void Execute()
        {
        }
        private void Init()
        {
        }
    }
}
