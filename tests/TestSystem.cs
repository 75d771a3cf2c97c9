using System;
using System.Reflection;
using System.Reflection.Emit;
using VxSdkNet;
using Xunit;

// The tests share static state (the SDK's event handler, the driver's session, port 502).
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Opens the SDK stand-in's shipped system behind the licence check and puts it where the code
    /// under test keeps its connection.
    /// </summary>
    static class TestSystem
    {
        public static unsafe VXSystem Open()
        {
            var system = new VXSystem("127.0.0.1", 443, true, "");
            SetPointer(system, "_system", (IntPtr)VxSdk.TestAccess.OpenShippedSystem());
            return system;
        }

        public static FieldInfo Field(Type type, string name)
        {
            return type.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static);
        }

        /// <summary>
        /// Reads a pointer field: the runtime's FieldInfo.GetValue cannot read a pointer.
        /// </summary>
        public static IntPtr GetPointer(object target, string name)
        {
            var field = Field(target.GetType(), name);
            var getter = new DynamicMethod("Get" + name, typeof(IntPtr), new[] { typeof(object) }, field.Module, true);
            var il = getter.GetILGenerator();
            il.Emit(OpCodes.Ldarg_0);
            il.Emit(OpCodes.Castclass, field.DeclaringType);
            il.Emit(OpCodes.Ldfld, field);
            il.Emit(OpCodes.Ret);
            return (IntPtr)getter.Invoke(null, new[] { target });
        }

        /// <summary>
        /// Sets a pointer field: the runtime's FieldInfo.SetValue cannot store a pointer.
        /// </summary>
        public static void SetPointer(object target, string name, IntPtr value)
        {
            var field = Field(target.GetType(), name);
            var setter = new DynamicMethod("Set" + name, null, new[] { typeof(object), typeof(IntPtr) }, field.Module, true);
            var il = setter.GetILGenerator();
            il.Emit(OpCodes.Ldarg_0);
            il.Emit(OpCodes.Castclass, field.DeclaringType);
            il.Emit(OpCodes.Ldarg_1);
            il.Emit(OpCodes.Stfld, field);
            il.Emit(OpCodes.Ret);
            setter.Invoke(null, new object[] { target, value });
        }
    }
}
