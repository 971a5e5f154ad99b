// Stand-in for ILRuntime's binding API: the domain bindings register with, which also plays the interpreter's part in calling them.
using System;
using System.Collections.Generic;
using System.Reflection;
using ILRuntime.CLR.Method;
using ILRuntime.CLR.Utils;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;

namespace ILRuntime.Runtime.Enviorment
{
    public unsafe delegate StackObject* CLRRedirectionDelegate(ILIntepreter intp, StackObject* esp, IList<object> mStack, CLRMethod method, bool isNewObj);

    public delegate object CLRFieldGetterDelegate(ref object target);

    public delegate void CLRFieldSetterDelegate(ref object target, object value);

    public unsafe delegate StackObject* CLRFieldBindingDelegate(ref object target, ILIntepreter intp, StackObject* esp, IList<object> mStack);

    public unsafe class AppDomain
    {
        private const int StackSize = 32;

        private readonly Dictionary<MethodBase, CLRRedirectionDelegate> redirectMap = new Dictionary<MethodBase, CLRRedirectionDelegate>();
        private readonly Dictionary<FieldInfo, CLRFieldGetterDelegate> fieldGetterMap = new Dictionary<FieldInfo, CLRFieldGetterDelegate>();
        private readonly Dictionary<FieldInfo, CLRFieldSetterDelegate> fieldSetterMap = new Dictionary<FieldInfo, CLRFieldSetterDelegate>();
        private readonly Dictionary<FieldInfo, (CLRFieldBindingDelegate CopyToStack, CLRFieldBindingDelegate AssignFromStack)> fieldBindingMap = new Dictionary<FieldInfo, (CLRFieldBindingDelegate, CLRFieldBindingDelegate)>();
        private readonly ILIntepreter intepreter;

        public AppDomain()
        {
            this.intepreter = new ILIntepreter(this);
        }

        // A binding's lookup gives null when the member is missing; that member is then left unbound.
        public void RegisterCLRMethodRedirection(MethodBase mi, CLRRedirectionDelegate func)
        {
            if (mi != null)
            {
                this.redirectMap[mi] = func;
            }
        }

        public void RegisterCLRFieldGetter(FieldInfo f, CLRFieldGetterDelegate getter)
        {
            if (f != null)
            {
                this.fieldGetterMap[f] = getter;
            }
        }

        public void RegisterCLRFieldSetter(FieldInfo f, CLRFieldSetterDelegate setter)
        {
            if (f != null)
            {
                this.fieldSetterMap[f] = setter;
            }
        }

        public void RegisterCLRFieldBinding(FieldInfo f, CLRFieldBindingDelegate copyToStack, CLRFieldBindingDelegate assignFromStack)
        {
            if (f != null)
            {
                this.fieldBindingMap[f] = (copyToStack, assignFromStack);
            }
        }

        /// <summary>
        /// Calls a bound method or constructor as script code does: the instance (of an instance
        /// method) and the arguments go on a fresh stack, the redirect runs, and the value it left
        /// on top is returned, or null for a void method.
        /// </summary>
        public object Invoke(MethodBase method, object instance, params object[] args)
        {
            if (!this.redirectMap.TryGetValue(method, out CLRRedirectionDelegate redirect))
            {
                throw new InvalidOperationException($"No redirection is registered for {method.DeclaringType}.{method.Name}.");
            }
            bool isNewObj = method is ConstructorInfo;
            StackObject* esp = stackalloc StackObject[StackSize];
            List<object> mStack = new List<object>();
            if (!isNewObj && !method.IsStatic)
            {
                esp = Push(esp, mStack, instance);
            }
            foreach (object arg in args)
            {
                esp = Push(esp, mStack, arg);
            }
            // The CLRMethod argument is always null in this stub, whereas ILRuntime's interpreter
            // passes the method being called, so a redirect that reads it gets null here.
            esp = redirect(this.intepreter, esp, mStack, null, isNewObj);
            Type returnType = isNewObj ? method.DeclaringType : ((MethodInfo)method).ReturnType;
            if (returnType == typeof(void))
            {
                return null;
            }
            return this.ReadTop(esp, mStack, returnType);
        }

        public object GetStaticFieldValue(FieldInfo field)
        {
            object target = null;
            return this.fieldGetterMap[field](ref target);
        }

        public void SetStaticFieldValue(FieldInfo field, object value)
        {
            object target = null;
            this.fieldSetterMap[field](ref target, value);
        }

        public object CopyStaticFieldToStack(FieldInfo field)
        {
            object target = null;
            StackObject* esp = stackalloc StackObject[1];
            List<object> mStack = new List<object>();
            esp = this.fieldBindingMap[field].CopyToStack(ref target, this.intepreter, esp, mStack);
            return this.ReadTop(esp, mStack, field.FieldType);
        }

        public void AssignStaticFieldFromStack(FieldInfo field, object value)
        {
            object target = null;
            StackObject* slot = stackalloc StackObject[1];
            List<object> mStack = new List<object>();
            Push(slot, mStack, value);
            this.fieldBindingMap[field].AssignFromStack(ref target, this.intepreter, slot, mStack);
        }

        private static StackObject* Push(StackObject* esp, IList<object> mStack, object value)
        {
            switch (value)
            {
                case int _:
                case bool _:
                case Enum _:
                    esp->ObjectType = ObjectTypes.Integer;
                    esp->Value = Convert.ToInt32(value);
                    break;
                case float f:
                    esp->ObjectType = ObjectTypes.Float;
                    *(float*)&esp->Value = f;
                    break;
                case long l:
                    esp->ObjectType = ObjectTypes.Long;
                    *(long*)&esp->Value = l;
                    break;
                case ulong u:
                    esp->ObjectType = ObjectTypes.Long;
                    *(ulong*)&esp->Value = u;
                    break;
                // Doubles, shorts, bytes and chars land here and go on as Object slots in this
                // stub, while ILRuntime's interpreter keeps them as primitive slots.
                default:
                    esp->ObjectType = ObjectTypes.Object;
                    esp->Value = mStack.Count;
                    mStack.Add(value);
                    break;
            }
            return esp + 1;
        }

        private object ReadTop(StackObject* esp, IList<object> mStack, Type type)
        {
            return type.CheckCLRTypes(StackObject.ToObject(esp - 1, this, mStack));
        }
    }
}
