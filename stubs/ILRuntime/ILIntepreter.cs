// Stand-in for ILRuntime's binding API: the stack helpers of the interpreter that redirects receive.
using System.Collections.Generic;
using ILRuntime.Runtime.Stack;
using AppDomain = ILRuntime.Runtime.Enviorment.AppDomain;

namespace ILRuntime.Runtime.Intepreter
{
    public unsafe class ILIntepreter
    {
        internal ILIntepreter(AppDomain domain)
        {
            this.AppDomain = domain;
        }

        public AppDomain AppDomain { get; }

        public static StackObject* Minus(StackObject* a, int b)
        {
            return a - b;
        }

        public static StackObject* PushObject(StackObject* esp, IList<object> mStack, object obj, bool isBox = false)
        {
            if (obj == null)
            {
                esp->ObjectType = ObjectTypes.Null;
                esp->Value = 0;
            }
            else
            {
                // isBox is ignored here, so even numbers become Object slots. ILRuntime, unless
                // isBox is true, stores primitives unboxed.
                esp->ObjectType = ObjectTypes.Object;
                esp->Value = mStack.Count;
                mStack.Add(obj);
            }
            esp->ValueLow = 0;
            return esp + 1;
        }

        public void Free(StackObject* esp)
        {
            esp->ObjectType = ObjectTypes.Null;
            esp->Value = 0;
            esp->ValueLow = 0;
        }
    }
}
