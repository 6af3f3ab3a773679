// Publisher SDK stand-in: implements a wrapper's interface (declared in the game's copy of the
// SDK wrappers) by handing each call, by method name, to a stand-in of the native SDK.
using System;
using System.Reflection;

namespace DraveLio.Internal
{
    public class NativeProxy : DispatchProxy
    {
        /// <summary>Answers one interface call; the return value is converted to the method's return type.</summary>
        public delegate object Handler(string method, object[] args);

        private Handler handler;

        public static object Create(Type contract, Handler handler)
        {
            object proxy = DispatchProxy.Create(contract, typeof(NativeProxy));
            ((NativeProxy)proxy).handler = handler;
            return proxy;
        }

        protected override object Invoke(MethodInfo targetMethod, object[] args)
        {
            object value = handler(targetMethod.Name, args ?? new object[0]);
            Type type = targetMethod.ReturnType;
            if (type == typeof(void))
                return null;
            if (value == null || !type.IsInstanceOfType(value))
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            return value;
        }
    }
}
