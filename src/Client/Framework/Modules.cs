using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PELDEBEX.Client.Framework.Attributes;

namespace PELDEBEX.Client.Framework.Attributes
{
    /// <summary>Names a module class for the registry.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class ModuleAttribute : Attribute
    {
        public ModuleAttribute(string name) => Name = name;

        public string Name { get; }
    }
}

namespace PELDEBEX.Client.Framework
{
    public delegate EventArgs ActionModuleHandler(string key, object sender, EventArgs e);

    public delegate EventArgs EventModuleHandler(string key, object sender, EventArgs e);

    /// <summary>A module shown inside a parent control, answering actions; ToString() names it.</summary>
    public interface IModule
    {
        bool IsPrimary { get; }

        void ShowUI(bool focus, Control parent, bool fill = true);

        void HideUI();

        EventArgs PerformAction(string key, object sender, EventArgs e);

        void RaiseSupportedEvent(string key, object sender, EventArgs e);
    }

    public sealed class ModuleInfo
    {
        private readonly string m_name;
        private readonly Type m_type;
        private BaseUserControl m_primary;

        internal ModuleInfo(string name, Type type)
        {
            m_name = name;
            m_type = type;
        }

        /// <summary>The one primary instance of the module, made anew once it has been disposed.</summary>
        public IModule PrimaryModule
        {
            get
            {
                if (m_primary == null || m_primary.IsDisposed)
                {
                    m_primary = Create();
                    m_primary.IsPrimary = true;
                }
                return m_primary;
            }
        }

        /// <summary>A new instance; an owned one is disposed with its parent.</summary>
        public IModule CreateModule(IModule parent, bool owned)
        {
            var module = Create();
            if (owned && parent is Control control)
            {
                control.Disposed += (s, e) => module.Dispose();
            }
            return module;
        }

        private BaseUserControl Create()
        {
            var module = (BaseUserControl) Activator.CreateInstance(m_type, true);
            module.ModuleName = m_name;
            return module;
        }
    }

    /// <summary>Registry of every class marked [Module] in the program's assemblies.</summary>
    public sealed class ModuleInfoCollection
    {
        private const string DefaultModuleName = "Framework.DefaultModule";
        private static ModuleInfoCollection s_instance;
        private readonly Dictionary<string, ModuleInfo> m_modules = new Dictionary<string, ModuleInfo>();

        private ModuleInfoCollection()
        {
            foreach (var file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.dll"))
            {
                try
                {
                    Assembly.Load(AssemblyName.GetAssemblyName(file));
                }
                catch (BadImageFormatException)
                {
                    // not a .NET assembly
                }
            }
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                foreach (var type in GetTypes(assembly).Where(t => t != null && !t.IsAbstract))
                {
                    foreach (var attribute in type.GetCustomAttributes<ModuleAttribute>())
                    {
                        m_modules[attribute.Name] = new ModuleInfo(attribute.Name, type);
                    }
                }
            }
        }

        /// <summary>The module through which application-wide events are raised.</summary>
        public static IModule DefaultModule => InstanceOf()[DefaultModuleName].PrimaryModule;

        public ModuleInfo this[string name] => m_modules[name];

        public static ModuleInfoCollection InstanceOf() => s_instance ?? (s_instance = new ModuleInfoCollection());

        private static IEnumerable<Type> GetTypes(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                return e.Types;
            }
        }

        [Module(DefaultModuleName)]
        private sealed class DefaultModuleControl : BaseUserControl
        {
        }
    }
}
