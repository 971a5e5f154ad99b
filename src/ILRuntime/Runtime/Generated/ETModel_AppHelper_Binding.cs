/*
 * Lets interpreted ILRuntime code reach the static members of ETModel.AppHelper through native
 * stubs instead of reflection. Register looks up one method, one property getter and two fields,
 * and gives the domain a stub for each. Method stubs read their arguments from the interpreter's
 * StackObject slots, call the real member and write any result into the caller's slot. Each field
 * gets boxed getter and setter stubs plus stack copy and assign stubs. Booleans travel as Integer
 * slots holding 1 or 0, while the string lives in the managed object list.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

using ILRuntime.CLR.Method;
using ILRuntime.CLR.Utils;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;

namespace ILRuntime.Runtime.Generated
{
    unsafe partial class ETModel_AppHelper_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // DeclaredOnly limits lookups to members declared on AppHelper itself, and the
            // remaining flags let a name and parameter list match regardless of static or instance
            // access and visibility.
            BindingFlags flag = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
            MethodBase method;
            FieldInfo field;
            Type[] args;
            Type type = typeof(ETModel.AppHelper);
            args = new Type[]{typeof(System.Single)};
            method = type.GetMethod("UpdateLoadingPregress", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, UpdateLoadingPregress_0);
            args = new Type[]{};
            // The CanStartGame property is bound through its get_ accessor method, matched with an
            // empty parameter list.
            method = type.GetMethod("get_CanStartGame", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, get_CanStartGame_1);

            field = type.GetField("LanchLogoEnd", flag);
            app.RegisterCLRFieldGetter(field, get_LanchLogoEnd_0);
            app.RegisterCLRFieldSetter(field, set_LanchLogoEnd_0);
            // Alongside the boxed getter and setter, this pair lets the interpreter move the value
            // directly between a stack slot and the field.
            app.RegisterCLRFieldBinding(field, CopyToStack_LanchLogoEnd_0, AssignFromStack_LanchLogoEnd_0);
            field = type.GetField("InitGameJson", flag);
            app.RegisterCLRFieldGetter(field, get_InitGameJson_1);
            app.RegisterCLRFieldSetter(field, set_InitGameJson_1);
            app.RegisterCLRFieldBinding(field, CopyToStack_InitGameJson_1, AssignFromStack_InitGameJson_1);


        }


        /// <summary>
        /// The one float argument is read straight from its slot, which is returned so that
        /// nothing is left on the stack.
        /// </summary>
        static StackObject* UpdateLoadingPregress_0(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            // The slot holds the float's raw bits, so it is reinterpreted through a pointer rather
            // than converted; a numeric cast would turn those bits into a different number.
            System.Single @pregress = *(float*)&ptr_of_this_method->Value;

            ETModel.AppHelper.UpdateLoadingPregress(@pregress);
            return __ret;
        }

        static StackObject* get_CanStartGame_1(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // With no arguments the result goes into the slot at esp itself, and returning __ret +
            // 1 pushes exactly one value, for example Integer 1 when CanStartGame is true.
            StackObject* __ret = ILIntepreter.Minus(__esp, 0);

            var result_of_this_method = ETModel.AppHelper.CanStartGame;

            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method ? 1 : 0;
            return __ret + 1;
        }

        static object get_LanchLogoEnd_0(ref object o)
        {
            return ETModel.AppHelper.LanchLogoEnd;
        }

        static StackObject* CopyToStack_LanchLogoEnd_0(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ETModel.AppHelper.LanchLogoEnd;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method ? 1 : 0;
            return __ret + 1;
        }

        static void set_LanchLogoEnd_0(ref object o, object v)
        {
            // Unboxing throws if v is null or is not a boxed bool.
            ETModel.AppHelper.LanchLogoEnd = (System.Boolean)v;
        }

        static StackObject* AssignFromStack_LanchLogoEnd_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // Only a stored 1 reads as true; 0 or any other value sets the field to false.
            ETModel.AppHelper.LanchLogoEnd = ptr_of_this_method->Value == 1;
            return ptr_of_this_method;
        }

        static object get_InitGameJson_1(ref object o)
        {
            return ETModel.AppHelper.InitGameJson;
        }

        static StackObject* CopyToStack_InitGameJson_1(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ETModel.AppHelper.InitGameJson;
            // A string cannot sit in a slot, so PushObject stores it in __mStack, makes the slot
            // refer to it and returns the next free slot.
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method, false);
        }

        static void set_InitGameJson_1(ref object o, object v)
        {
            ETModel.AppHelper.InitGameJson = (System.String)v;
        }

        static StackObject* AssignFromStack_InitGameJson_1(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // ToObject fetches the object the slot refers to, and CheckCLRTypes fits it to
            // System.String before the cast.
            ETModel.AppHelper.InitGameJson = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            return ptr_of_this_method;
        }
    }
}
