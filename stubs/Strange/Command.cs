// Stand-in for StrangeIoC's commands: a bound signal's dispatch creates, injects and executes its command.
using System;
using System.Collections.Generic;
using strange.extensions.command.api;
using strange.extensions.command.impl;
using strange.extensions.injector.api;
using strange.extensions.signal.impl;
using strange.framework.impl;

namespace strange.extensions.command.api
{
    public interface ICommandBinder
    {
        CommandBinding Bind<T>();
    }
}

namespace strange.extensions.command.impl
{
    public class Command
    {
        /// <summary>
        /// An Execute that is not overridden does nothing in this stub, whereas StrangeIoC's base
        /// Command.Execute throws a CommandException asking for an override.
        /// </summary>
        public virtual void Execute()
        {
        }
    }

    public class CommandBinding : Binding
    {
        internal bool isOnce;

        public CommandBinding(Type key) : base(key, null)
        {
        }

        public CommandBinding To<T>()
        {
            concrete = typeof(T);
            return this;
        }

        public CommandBinding Once()
        {
            isOnce = true;
            return this;
        }
    }

    public class CommandBinder : ICommandBinder
    {
        [Inject]
        public IInjectionBinder injectionBinder { get; set; }

        private readonly Dictionary<Type, CommandBinding> bindings = new Dictionary<Type, CommandBinding>();

        public virtual CommandBinding Bind<T>()
        {
            CommandBinding binding = new CommandBinding(typeof(T));
            bindings[typeof(T)] = binding;
            return binding;
        }

        public void ReactTo(Type key)
        {
            CommandBinding binding;
            if (!bindings.TryGetValue(key, out binding) || binding.concrete == null)
            {
                return;
            }
            if (binding.isOnce)
            {
                bindings.Remove(key);
            }
            // Only the bare command runs here, with no signal payload injected and no sequences,
            // Retain/Release or pooling as in StrangeIoC.
            Command command = (Command)injectionBinder.Instantiate(binding.concrete);
            command.Execute();
        }
    }

    public class SignalCommandBinder : CommandBinder
    {
        private readonly HashSet<Type> heard = new HashSet<Type>();

        // The signal becomes an injectable singleton, so its dispatch anywhere in the context runs the command.
        public override CommandBinding Bind<T>()
        {
            CommandBinding binding = base.Bind<T>();
            Type key = typeof(T);
            if (heard.Add(key))
            {
                if (!injectionBinder.HasBinding(key, null))
                {
                    injectionBinder.Bind<T>().ToSingleton();
                }
                BaseSignal signal = (BaseSignal)injectionBinder.GetInstance(key, null);
                signal.AddCommandListener(() => ReactTo(key));
            }
            return binding;
        }
    }
}
