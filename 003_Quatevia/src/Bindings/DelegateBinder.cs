using System;
using System.Reflection.Emit;
using System.Reflection;

namespace Bindings
{
    /// <summary>
    /// Fills static delegate fields of a type from methods found by metadata token.
    /// </summary>
    class DelegateBinder
    {
        internal static Module Module;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void BindDelegates(int typemdt)
        {
            // 0x02000000 is the TypeDef token table, so typemdt is a row number in that table.
            Type objType = Module.ResolveType((int)(0x02000000 | typemdt));
            foreach (FieldInfo objField in objType.GetFields())
            {
                // The field's token row is reused as a MethodDef row (0x06000000), so each field
                // must line up with a method at the same row.
                MethodInfo objMethod = (MethodInfo)Module.ResolveMethod((int)(0x06000000 | objField.MetadataToken));
                // Fields are set with a null target, so they must be static.
                objField.SetValue(null, Delegate.CreateDelegate(objType, objMethod));
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public DelegateBinder()
        {
            App.Placeholders.Placeholder.Prime();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static DelegateBinder()
        {
            App.Placeholders.Placeholder.Prime();
            Module = typeof(DelegateBinder).Assembly.ManifestModule;
        }

        internal delegate void ObjectHandler(object obj);
    }
}
