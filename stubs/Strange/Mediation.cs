// Stand-in for StrangeIoC's mediation: a View registers with its context in Awake (or Start when it hides Awake).
using System;
using System.Collections.Generic;
using strange.extensions.context.impl;
using strange.framework.impl;
using UnityEngine;

namespace strange.extensions.mediation.impl
{
    public class View : MonoBehaviour
    {
        internal static readonly List<View> all = new List<View>();

        public bool registeredWithContext { get; set; }

        public View()
        {
            // Every constructed View stays in this static list. StrangeIoC's View keeps no such
            // list, and it also removes itself from its context in OnDestroy, which this stub
            // lacks.
            all.Add(this);
        }

        protected virtual void Awake()
        {
            RegisterWithContext();
        }

        protected virtual void Start()
        {
            RegisterWithContext();
        }

        private void RegisterWithContext()
        {
            if (registeredWithContext)
            {
                return;
            }
            MVCSContext context = MVCSContext.ContextOf(this);
            if (context != null)
            {
                context.AddView(this);
            }
        }
    }

    public class Mediator : MonoBehaviour
    {
        public virtual void OnRegister()
        {
        }
    }

    public class MediationBinding : Binding
    {
        public MediationBinding(Type key) : base(key, null)
        {
        }

        public MediationBinding To<T>()
        {
            concrete = typeof(T);
            return this;
        }
    }

    public class MediationBinder
    {
        private readonly Dictionary<Type, MediationBinding> bindings = new Dictionary<Type, MediationBinding>();

        public MediationBinding Bind<T>()
        {
            MediationBinding binding = new MediationBinding(typeof(T));
            bindings[typeof(T)] = binding;
            return binding;
        }

        public Type MediatorOf(Type viewType)
        {
            MediationBinding binding;
            return bindings.TryGetValue(viewType, out binding) ? binding.concrete : null;
        }
    }
}
