// Stand-in for the Unity engine's bridge to Java. A Java class name is the full name of a class of
// stubs/Android (for example com.unity3d.player.UnityPlayer); calls reach its methods and fields.
using System;
using System.Reflection;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        protected readonly Type type;
        protected readonly object target;

        internal AndroidJavaObject(Type type, object target)
        {
            this.type = type;
            this.target = target;
        }

        object Invoke(string methodName, object[] args)
        {
            // Unity matches the Java method by name and argument types; this stub looks it up by
            // name alone, and `Call` here also reaches static methods. Unity keeps those for
            // `CallStatic`.
            MethodInfo m = type.GetMethod(methodName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static);
            if (m == null) throw new MissingMethodException(type.FullName, methodName);
            return m.Invoke(m.IsStatic ? null : target, args.Length == 0 ? null : args);
        }

        public void Call(string methodName, params object[] args) { Invoke(methodName, args); }

        public T Call<T>(string methodName, params object[] args) { return (T)Invoke(methodName, args); }

        public T GetStatic<T>(string fieldName)
        {
            object value = type.GetField(fieldName, BindingFlags.Public | BindingFlags.Static).GetValue(null);
            if (typeof(T) == typeof(AndroidJavaObject)) value = new AndroidJavaObject(value.GetType(), value);
            return (T)value;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
            : base(typeof(AndroidJavaClass).Assembly.GetType(className) ?? throw new TypeLoadException("No Java class " + className), null) { }
    }
}
