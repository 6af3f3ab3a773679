// Publisher SDK stand-in: picks the implementation behind each SDK wrapper for the running
// platform. This machine is a desktop player, so a wrapper gets its "<Name>Platform" class;
// billing ("IAP") and the SDK's views ("UIView") get the stand-ins of the native SDK
// (StandInStore, StandInViews) instead, behind the wrapper's own interface.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace DraveLio.Internal
{
    public class ClassLoader
    {
        private static readonly Dictionary<string, Func<NativeProxy.Handler>> standIns = new Dictionary<string, Func<NativeProxy.Handler>>
        {
            { "IAP", () => new StandInStore().Handle },
            { "UIView", () => new StandInViews().Handle },
        };

        public static object GetTargetClass(string name)
        {
            Func<NativeProxy.Handler> standIn;
            if (standIns.TryGetValue(name, out standIn))
            {
                Type contract = FindType(t => t.IsInterface && t.Name == "I" + name);
                if (contract != null)
                    return NativeProxy.Create(contract, standIn());
            }
            Type platform = FindType(t => t.IsClass && !t.IsAbstract && t.Name == name + "Platform");
            if (platform == null)
            {
                Log.Warning("[ClassLoader] no implementation for " + name);
                return null;
            }
            return Activator.CreateInstance(platform);
        }

        /// <summary>No Android kit is present on this machine.</summary>
        public static bool ContainsKit(string javaClassName)
        {
            return false;
        }

        private static Type FindType(Func<Type, bool> match)
        {
            foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try
                {
                    types = asm.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    types = e.Types;
                }
                foreach (Type t in types)
                {
                    if (t != null && t.Namespace != null && t.Namespace.StartsWith("DraveLio") && match(t))
                        return t;
                }
            }
            return null;
        }
    }
}
