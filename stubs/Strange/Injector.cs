// Stand-in for StrangeIoC's injector: [Inject] members filled from bindings by type and optional name.
using System;
using System.Collections.Generic;
using System.Reflection;
using strange.extensions.injector.api;
using strange.extensions.injector.impl;
using strange.framework.impl;

[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
public class InjectAttribute : Attribute
{
    public object name { get; private set; }

    public InjectAttribute()
    {
    }

    public InjectAttribute(object name)
    {
        this.name = name;
    }
}

namespace strange.extensions.injector.api
{
    public interface IInjectionBinder
    {
        InjectionBinding Bind<T>();
        InjectionBinding Bind(Type key, object name);
        void Unbind<T>();
        bool HasBinding(Type key, object name);
        T GetInstance<T>();
        object GetInstance(Type key, object name);
        object Instantiate(Type type);
        void Inject(object target, object view);
    }
}

namespace strange.extensions.injector.impl
{
    public class InjectionBinding : Binding
    {
        internal object value;
        internal bool isSingleton;

        public InjectionBinding(Type key) : base(key, key)
        {
        }

        public InjectionBinding To<T>()
        {
            concrete = typeof(T);
            return this;
        }

        public InjectionBinding ToSingleton()
        {
            isSingleton = true;
            return this;
        }

        public InjectionBinding ToValue(object o)
        {
            value = o;
            return this;
        }
    }

    public class InjectionBinder : IInjectionBinder
    {
        private readonly Dictionary<(Type, object), InjectionBinding> bindings = new Dictionary<(Type, object), InjectionBinding>();

        public InjectionBinding Bind<T>()
        {
            return Bind(typeof(T), null);
        }

        public InjectionBinding Bind(Type key, object name)
        {
            InjectionBinding binding = new InjectionBinding(key);
            bindings[(key, name)] = binding;
            return binding;
        }

        public void Unbind<T>()
        {
            bindings.Remove((typeof(T), null));
        }

        public bool HasBinding(Type key, object name)
        {
            return bindings.ContainsKey((key, name));
        }

        public T GetInstance<T>()
        {
            return (T)GetInstance(typeof(T), null);
        }

        public object GetInstance(Type key, object name)
        {
            InjectionBinding binding;
            if (!bindings.TryGetValue((key, name), out binding))
            {
                // A type and name with no binding throw InvalidOperationException in this stub,
                // where StrangeIoC throws its own InjectionException.
                throw new InvalidOperationException("Injection: nothing is bound to " + key + (name == null ? "" : " named " + name));
            }
            if (binding.value != null)
            {
                return binding.value;
            }
            object instance = Activator.CreateInstance(binding.concrete);
            if (binding.isSingleton)
            {
                // Kept before its own injection, so members that refer back get this one.
                binding.value = instance;
            }
            Inject(instance, null);
            return instance;
        }

        public object Instantiate(Type type)
        {
            object instance = Activator.CreateInstance(type);
            Inject(instance, null);
            return instance;
        }

        // Fills the target's [Inject] members; a member of the view's type (a mediator's) gets the view.
        public void Inject(object target, object view)
        {
            // Only [Inject] members are filled here. Unlike StrangeIoC, this stub has no
            // constructor injection, so Activator needs a parameterless constructor, and it calls
            // no [PostConstruct] methods afterwards.
            foreach (MemberInfo member in target.GetType().GetMembers(BindingFlags.Public | BindingFlags.Instance))
            {
                InjectAttribute attribute = member.GetCustomAttribute<InjectAttribute>(true);
                if (attribute == null)
                {
                    continue;
                }
                PropertyInfo property = member as PropertyInfo;
                FieldInfo field = member as FieldInfo;
                Type type = property != null ? property.PropertyType : field != null ? field.FieldType : null;
                if (type == null)
                {
                    continue;
                }
                object value = view != null && attribute.name == null && type != typeof(object) && type.IsInstanceOfType(view)
                    ? view
                    : GetInstance(type, attribute.name);
                if (property != null)
                {
                    property.SetValue(target, value);
                }
                else
                {
                    field.SetValue(target, value);
                }
            }
        }
    }
}
