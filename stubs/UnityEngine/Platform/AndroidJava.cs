// Stands in for the Unity engine: the Android Java bridge. There is no device here: each call is
// logged and returns the type's default.
using System;

namespace UnityEngine
{
    public delegate void AndroidJavaRunnable();

    public class AndroidJavaObject : IDisposable
    {
        protected readonly string m_ClassName;

        public AndroidJavaObject(string className, params object[] args)
        {
            m_ClassName = className;
            Log("new " + className);
        }
        internal AndroidJavaObject(string className, bool quiet) { m_ClassName = className; }

        static void Log(string what) => Debug.Log("[AndroidJava] no device: " + what);

        public void Call(string methodName, params object[] args) => Log(m_ClassName + "." + methodName);
        public ReturnType Call<ReturnType>(string methodName, params object[] args) { Log(m_ClassName + "." + methodName); return default; }
        public void CallStatic(string methodName, params object[] args) => Log(m_ClassName + "." + methodName);
        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args) { Log(m_ClassName + "." + methodName); return default; }
        public FieldType Get<FieldType>(string fieldName) { Log(m_ClassName + "." + fieldName); return default; }
        public void Set<FieldType>(string fieldName, FieldType val) => Log(m_ClassName + "." + fieldName);
        public FieldType GetStatic<FieldType>(string fieldName) { Log(m_ClassName + "." + fieldName); return default; }
        public void SetStatic<FieldType>(string fieldName, FieldType val) => Log(m_ClassName + "." + fieldName);
        /// <summary>
        /// Not logged, unlike the calls above; Unity returns the Java object's raw reference here,
        /// this stub a null pointer.
        /// </summary>
        public IntPtr GetRawObject() => IntPtr.Zero;
        public IntPtr GetRawClass() => IntPtr.Zero;
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className, true) { Debug.Log("[AndroidJava] no device: class " + className); }
    }
}
