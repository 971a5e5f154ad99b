/*
 * Lets interpreted code call fourteen AudioSource members through hand-written stubs: property
 * setters, the play, pause and stop controls, the static PlayClipAtPoint and the isPlaying getter.
 * Register looks up each member by its exact signature and pairs it with a stub, and the
 * interpreter then calls that stub with __esp pointing just past the last argument. Every stub
 * reads its arguments downward from __esp - 1, with the instance (when there is one) in the lowest
 * slot. It frees the slots it turned into objects, calls the real member, and returns the new
 * stack top: the lowest argument slot for void members, or one past it when a value is written
 * back.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using ILRuntime.CLR.Method;
using ILRuntime.CLR.Utils;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;
using AppDomain = ILRuntime.Runtime.Enviorment.AppDomain;

namespace ILRuntime.Runtime.Generated
{
    internal partial class UnityEngine_AudioSource_Binding
    {
        /// <summary>
        /// Must run once against the AppDomain before interpreted code calls these members. Each
        /// GetMethod call matches the name, the binding flags and the exact parameter type array,
        /// so the Type[] built just before it selects a single overload.
        /// </summary>
        public static unsafe void Register(AppDomain app)
        {
            // DeclaredOnly limits the search to members declared on AudioSource itself. Instance
            // and Static together let one flag set find both the instance accessors and the static
            // PlayClipAtPoint.
            BindingFlags flags = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public;
            MethodBase method;
            Type[] args;
            Type type = typeof(UnityEngine.AudioSource);
            args = new Type[] { typeof(bool) };
            method = type.GetMethod("set_mute", flags, null, args, null);
            app.RegisterCLRMethodRedirection(method, set_mute_0);
            args = new Type[] { typeof(bool) };
            method = type.GetMethod("set_playOnAwake", flags, null, args, null);
            app.RegisterCLRMethodRedirection(method, set_playOnAwake_1);
            args = new Type[] { typeof(UnityEngine.AudioClip), typeof(UnityEngine.Vector3), typeof(float) };
            method = type.GetMethod("PlayClipAtPoint", flags, null, args, null);
            app.RegisterCLRMethodRedirection(method, PlayClipAtPoint_2);
            args = new Type[] { typeof(UnityEngine.AudioClip) };
            method = type.GetMethod("PlayOneShot", flags, null, args, null);
            app.RegisterCLRMethodRedirection(method, PlayOneShot_3);
            args = new Type[0];
            method = type.GetMethod("Stop", flags, null, args, null);
            app.RegisterCLRMethodRedirection(method, Stop_4);
            args = new Type[] { typeof(UnityEngine.AudioClip) };
            method = type.GetMethod("set_clip", flags, null, args, null);
            app.RegisterCLRMethodRedirection(method, set_clip_5);
            args = new Type[] { typeof(float) };
            method = type.GetMethod("set_volume", flags, null, args, null);
            app.RegisterCLRMethodRedirection(method, set_volume_6);
            args = new Type[] { typeof(bool) };
            method = type.GetMethod("set_loop", flags, null, args, null);
            app.RegisterCLRMethodRedirection(method, set_loop_7);
            // Play has two registered overloads: this one-element ulong array selects the delayed
            // one for Play_8, and the empty array further down selects the parameterless one for
            // Play_12.
            args = new Type[] { typeof(ulong) };
            method = type.GetMethod("Play", flags, null, args, null);
            app.RegisterCLRMethodRedirection(method, Play_8);
            args = new Type[0];
            method = type.GetMethod("UnPause", flags, null, args, null);
            app.RegisterCLRMethodRedirection(method, UnPause_9);
            args = new Type[0];
            method = type.GetMethod("Pause", flags, null, args, null);
            app.RegisterCLRMethodRedirection(method, Pause_10);
            args = new Type[] { typeof(float) };
            method = type.GetMethod("set_spatialBlend", flags, null, args, null);
            app.RegisterCLRMethodRedirection(method, set_spatialBlend_11);
            args = new Type[0];
            method = type.GetMethod("Play", flags, null, args, null);
            app.RegisterCLRMethodRedirection(method, Play_12);
            args = new Type[0];
            // Properties are redirected through their compiler-named accessors, so the getter is
            // looked up as get_isPlaying with no parameters.
            method = type.GetMethod("get_isPlaying", flags, null, args, null);
            app.RegisterCLRMethodRedirection(method, get_isPlaying_13);
        }

        /// <summary>
        /// Setter stub for mute: the instance sits in slot __esp - 2 and the bool in __esp - 1, so
        /// both are consumed and ret lands on the instance slot.
        /// </summary>
        private static unsafe StackObject* set_mute_0(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            AppDomain domain = __intp.AppDomain;
            StackObject* ret = ILIntepreter.Minus(__esp, 2);
            StackObject* ptr = ILIntepreter.Minus(__esp, 1);
            // Only a stored 1 counts as true; 0 or any other integer gives false.
            bool value = ptr->Value == 1;
            ptr = ILIntepreter.Minus(__esp, 2);
            // The instance slot is converted to a managed object through the managed stack and
            // coerced to AudioSource. The bool slot is read in place and is not freed; only the
            // object slot is.
            UnityEngine.AudioSource instance = (UnityEngine.AudioSource)typeof(UnityEngine.AudioSource).CheckCLRTypes(StackObject.ToObject(ptr, domain, __mStack));
            __intp.Free(ptr);
            instance.mute = value;
            // Returning the lowest consumed slot pops both arguments without pushing a result,
            // because the setter returns void.
            return ret;
        }

        /// <summary>
        /// Same layout and pop count as set_mute_0, writing playOnAwake instead.
        /// </summary>
        private static unsafe StackObject* set_playOnAwake_1(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            AppDomain domain = __intp.AppDomain;
            StackObject* ret = ILIntepreter.Minus(__esp, 2);
            StackObject* ptr = ILIntepreter.Minus(__esp, 1);
            bool value = ptr->Value == 1;
            ptr = ILIntepreter.Minus(__esp, 2);
            UnityEngine.AudioSource instance = (UnityEngine.AudioSource)typeof(UnityEngine.AudioSource).CheckCLRTypes(StackObject.ToObject(ptr, domain, __mStack));
            __intp.Free(ptr);
            instance.playOnAwake = value;
            return ret;
        }

        /// <summary>
        /// Static, so no instance slot: clip, position and volume take three slots, volume on top.
        /// </summary>
        private static unsafe StackObject* PlayClipAtPoint_2(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            AppDomain domain = __intp.AppDomain;
            // Three slots are consumed and nothing is pushed, so ret is __esp - 3. With __esp at
            // slot 10, clip is slot 7, position is slot 8 and volume is slot 9, and the stub
            // returns slot 7.
            StackObject* ret = ILIntepreter.Minus(__esp, 3);
            StackObject* ptr = ILIntepreter.Minus(__esp, 1);
            float volume = *(float*)&ptr->Value;
            ptr = ILIntepreter.Minus(__esp, 2);
            // Vector3 is a struct, but it still goes through ToObject and CheckCLRTypes and its
            // slot is freed, unlike the float above it.
            UnityEngine.Vector3 position = (UnityEngine.Vector3)typeof(UnityEngine.Vector3).CheckCLRTypes(StackObject.ToObject(ptr, domain, __mStack));
            __intp.Free(ptr);
            ptr = ILIntepreter.Minus(__esp, 3);
            UnityEngine.AudioClip clip = (UnityEngine.AudioClip)typeof(UnityEngine.AudioClip).CheckCLRTypes(StackObject.ToObject(ptr, domain, __mStack));
            __intp.Free(ptr);
            UnityEngine.AudioSource.PlayClipAtPoint(clip, position, volume);
            return ret;
        }

        /// <summary>
        /// The clip slot is read and freed before the instance below it. ret is the instance slot,
        /// so one call pops two slots.
        /// </summary>
        private static unsafe StackObject* PlayOneShot_3(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            AppDomain domain = __intp.AppDomain;
            StackObject* ret = ILIntepreter.Minus(__esp, 2);
            StackObject* ptr = ILIntepreter.Minus(__esp, 1);
            UnityEngine.AudioClip clip = (UnityEngine.AudioClip)typeof(UnityEngine.AudioClip).CheckCLRTypes(StackObject.ToObject(ptr, domain, __mStack));
            __intp.Free(ptr);
            ptr = ILIntepreter.Minus(__esp, 2);
            UnityEngine.AudioSource instance = (UnityEngine.AudioSource)typeof(UnityEngine.AudioSource).CheckCLRTypes(StackObject.ToObject(ptr, domain, __mStack));
            __intp.Free(ptr);
            instance.PlayOneShot(clip);
            return ret;
        }

        private static unsafe StackObject* Stop_4(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            AppDomain domain = __intp.AppDomain;
            // With no arguments the instance is the only slot, so ret and ptr both point at __esp
            // - 1 and the stub pops exactly one slot.
            StackObject* ret = ILIntepreter.Minus(__esp, 1);
            StackObject* ptr = ILIntepreter.Minus(__esp, 1);
            UnityEngine.AudioSource instance = (UnityEngine.AudioSource)typeof(UnityEngine.AudioSource).CheckCLRTypes(StackObject.ToObject(ptr, domain, __mStack));
            __intp.Free(ptr);
            instance.Stop();
            return ret;
        }

        /// <summary>
        /// Same two-slot pattern as PlayOneShot_3, but it assigns the clip to the clip property
        /// instead of playing it.
        /// </summary>
        private static unsafe StackObject* set_clip_5(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            AppDomain domain = __intp.AppDomain;
            StackObject* ret = ILIntepreter.Minus(__esp, 2);
            StackObject* ptr = ILIntepreter.Minus(__esp, 1);
            UnityEngine.AudioClip clip = (UnityEngine.AudioClip)typeof(UnityEngine.AudioClip).CheckCLRTypes(StackObject.ToObject(ptr, domain, __mStack));
            __intp.Free(ptr);
            ptr = ILIntepreter.Minus(__esp, 2);
            UnityEngine.AudioSource instance = (UnityEngine.AudioSource)typeof(UnityEngine.AudioSource).CheckCLRTypes(StackObject.ToObject(ptr, domain, __mStack));
            __intp.Free(ptr);
            instance.clip = clip;
            return ret;
        }

        /// <summary>
        /// Float setter: the value slot is reinterpreted and not freed, and both slots are popped.
        /// </summary>
        private static unsafe StackObject* set_volume_6(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            AppDomain domain = __intp.AppDomain;
            StackObject* ret = ILIntepreter.Minus(__esp, 2);
            StackObject* ptr = ILIntepreter.Minus(__esp, 1);
            // A float travels in the slot's Value bits, not as an object.
            float value = *(float*)&ptr->Value;
            ptr = ILIntepreter.Minus(__esp, 2);
            UnityEngine.AudioSource instance = (UnityEngine.AudioSource)typeof(UnityEngine.AudioSource).CheckCLRTypes(StackObject.ToObject(ptr, domain, __mStack));
            __intp.Free(ptr);
            instance.volume = value;
            return ret;
        }

        /// <summary>
        /// Boolean setter with the same slot handling as set_mute_0, writing loop.
        /// </summary>
        private static unsafe StackObject* set_loop_7(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            AppDomain domain = __intp.AppDomain;
            StackObject* ret = ILIntepreter.Minus(__esp, 2);
            StackObject* ptr = ILIntepreter.Minus(__esp, 1);
            bool value = ptr->Value == 1;
            ptr = ILIntepreter.Minus(__esp, 2);
            UnityEngine.AudioSource instance = (UnityEngine.AudioSource)typeof(UnityEngine.AudioSource).CheckCLRTypes(StackObject.ToObject(ptr, domain, __mStack));
            __intp.Free(ptr);
            instance.loop = value;
            return ret;
        }

        /// <summary>
        /// Delayed Play: one ulong argument sits above the instance, and two slots are popped.
        /// </summary>
        private static unsafe StackObject* Play_8(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            AppDomain domain = __intp.AppDomain;
            StackObject* ret = ILIntepreter.Minus(__esp, 2);
            StackObject* ptr = ILIntepreter.Minus(__esp, 1);
            // A ulong fills Value and ValueLow together.
            ulong delay = *(ulong*)&ptr->Value;
            ptr = ILIntepreter.Minus(__esp, 2);
            UnityEngine.AudioSource instance = (UnityEngine.AudioSource)typeof(UnityEngine.AudioSource).CheckCLRTypes(StackObject.ToObject(ptr, domain, __mStack));
            __intp.Free(ptr);
            instance.Play(delay);
            return ret;
        }

        /// <summary>
        /// No-argument instance call; it pops the single instance slot like Stop_4.
        /// </summary>
        private static unsafe StackObject* UnPause_9(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            AppDomain domain = __intp.AppDomain;
            StackObject* ret = ILIntepreter.Minus(__esp, 1);
            StackObject* ptr = ILIntepreter.Minus(__esp, 1);
            UnityEngine.AudioSource instance = (UnityEngine.AudioSource)typeof(UnityEngine.AudioSource).CheckCLRTypes(StackObject.ToObject(ptr, domain, __mStack));
            __intp.Free(ptr);
            instance.UnPause();
            return ret;
        }

        /// <summary>
        /// Pause mirrors UnPause_9 in slot handling.
        /// </summary>
        private static unsafe StackObject* Pause_10(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            AppDomain domain = __intp.AppDomain;
            StackObject* ret = ILIntepreter.Minus(__esp, 1);
            StackObject* ptr = ILIntepreter.Minus(__esp, 1);
            UnityEngine.AudioSource instance = (UnityEngine.AudioSource)typeof(UnityEngine.AudioSource).CheckCLRTypes(StackObject.ToObject(ptr, domain, __mStack));
            __intp.Free(ptr);
            instance.Pause();
            return ret;
        }

        /// <summary>
        /// Float setter with the same layout as set_volume_6, writing spatialBlend.
        /// </summary>
        private static unsafe StackObject* set_spatialBlend_11(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            AppDomain domain = __intp.AppDomain;
            StackObject* ret = ILIntepreter.Minus(__esp, 2);
            StackObject* ptr = ILIntepreter.Minus(__esp, 1);
            float value = *(float*)&ptr->Value;
            ptr = ILIntepreter.Minus(__esp, 2);
            UnityEngine.AudioSource instance = (UnityEngine.AudioSource)typeof(UnityEngine.AudioSource).CheckCLRTypes(StackObject.ToObject(ptr, domain, __mStack));
            __intp.Free(ptr);
            instance.spatialBlend = value;
            return ret;
        }

        /// <summary>
        /// Parameterless Play, selected in Register by an empty argument array; it pops only the
        /// instance slot.
        /// </summary>
        private static unsafe StackObject* Play_12(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            AppDomain domain = __intp.AppDomain;
            StackObject* ret = ILIntepreter.Minus(__esp, 1);
            StackObject* ptr = ILIntepreter.Minus(__esp, 1);
            UnityEngine.AudioSource instance = (UnityEngine.AudioSource)typeof(UnityEngine.AudioSource).CheckCLRTypes(StackObject.ToObject(ptr, domain, __mStack));
            __intp.Free(ptr);
            instance.Play();
            return ret;
        }

        /// <summary>
        /// Getter stub: the only input is the instance, and the bool result is written back into
        /// that same slot after the instance has been read and freed.
        /// </summary>
        private static unsafe StackObject* get_isPlaying_13(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            AppDomain domain = __intp.AppDomain;
            StackObject* ret = ILIntepreter.Minus(__esp, 1);
            StackObject* ptr = ILIntepreter.Minus(__esp, 1);
            UnityEngine.AudioSource instance = (UnityEngine.AudioSource)typeof(UnityEngine.AudioSource).CheckCLRTypes(StackObject.ToObject(ptr, domain, __mStack));
            __intp.Free(ptr);
            bool isPlaying = instance.isPlaying;
            // A bool is returned as an Integer slot holding 1 or 0, which matches how the boolean
            // setters read their input with Value == 1.
            ret->ObjectType = ObjectTypes.Integer;
            ret->Value = isPlaying ? 1 : 0;
            // ret + 1 leaves the result on the stack. With __esp at slot 5, the instance was slot
            // 4, the result now sits in slot 4 and the new top is slot 5.
            return ret + 1;
        }
    }
}
