// Stand-in for Unity: the frame loop (Engine, the host's own entry) and Time, Screen, Application, LayerMask, Debug.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static int frameCount;
        private static readonly FrameContext context = new FrameContext();
        internal static Thread mainThread;

        public static void Frame(float deltaTime)
        {
            mainThread = Thread.CurrentThread;
            if (SynchronizationContext.Current != context)
            {
                SynchronizationContext.SetSynchronizationContext(context);
            }
            context.Run();
            frameCount++;
            Time.deltaTime = deltaTime;
            Behaviour[] behaviours = objects.ToArray().Where(go => go.live).SelectMany(go => go.Behaviours).ToArray();
            foreach (Behaviour behaviour in behaviours.Where(b => b.running && !b.started))
            {
                behaviour.started = true;
                Send(behaviour, "Start");
            }
            foreach (Behaviour behaviour in behaviours.Where(b => b.running && b.started))
            {
                Send(behaviour, "Update");
            }
        }

        // Messages are found by name, private ones too, on the class and its bases; what they throw is logged.
        internal static bool Send(Behaviour behaviour, string name, params object[] args)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            MethodInfo method = null;
            for (Type type = behaviour.GetType(); type != null && method == null; type = type.BaseType)
            {
                method = type.GetMethods(flags).FirstOrDefault(m => m.Name == name && Fits(m.GetParameters(), args));
            }
            try
            {
                method?.Invoke(behaviour, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
            return method != null;
        }

        // The main thread's context: work posted to it runs at the next frame, and what it throws is logged.
        private sealed class FrameContext : SynchronizationContext
        {
            private readonly Queue<KeyValuePair<SendOrPostCallback, object>> posted = new Queue<KeyValuePair<SendOrPostCallback, object>>();

            public override void Post(SendOrPostCallback d, object state)
            {
                lock (this.posted)
                {
                    this.posted.Enqueue(new KeyValuePair<SendOrPostCallback, object>(d, state));
                }
            }

            internal void Run()
            {
                KeyValuePair<SendOrPostCallback, object>[] work;
                lock (this.posted)
                {
                    work = this.posted.ToArray();
                    this.posted.Clear();
                }
                foreach (KeyValuePair<SendOrPostCallback, object> item in work)
                {
                    try
                    {
                        item.Key(item.Value);
                    }
                    catch (Exception e)
                    {
                        Debug.LogException(e);
                    }
                }
            }
        }

        private static bool Fits(ParameterInfo[] parameters, object[] args) => parameters.Length == args.Length && parameters.Zip(args, (p, a) => a == null || p.ParameterType.IsInstanceOfType(a)).All(fit => fit);
    }

    public static class Time
    {
        private static readonly DateTime start = System.Diagnostics.Process.GetCurrentProcess().StartTime;

        public static float deltaTime { get; internal set; }

        public static float realtimeSinceStartup => (float)(DateTime.Now - start).TotalSeconds;
    }

    public static class Screen
    {
        /// <summary>
        /// These default to 1280 by 720 and the host may set them, whereas in Unity they are
        /// read-only and report the actual window size.
        /// </summary>
        public static int width { get; set; } = 1280;

        public static int height { get; set; } = 720;

        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    public static class SleepTimeout
    {
        public const int SystemSetting = -2;
    }

    public enum RuntimePlatform
    {
        WindowsPlayer,
        OSXPlayer,
        LinuxPlayer,
        IPhonePlayer,
        Android,
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork,
    }

    public static class Application
    {
        // The desktop player this program runs on, unless the host says otherwise.
        public static RuntimePlatform platform { get; set; } = RuntimeInformation.IsOSPlatform(OSPlatform.Windows) ? RuntimePlatform.WindowsPlayer
            : RuntimeInformation.IsOSPlatform(OSPlatform.OSX) ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;

        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

        public static string streamingAssetsPath => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "StreamingAssets");

        /// <summary>
        /// Kept beside the program in this stub, whereas Unity points this at a per-user data
        /// folder that depends on the platform.
        /// </summary>
        public static string persistentDataPath => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PersistentData");
    }

    public struct LayerMask
    {
        /// <summary>
        /// Only UI and Default are known here. Unity also defines TransparentFX, Ignore Raycast and
        /// Water, plus project layers, all of which give -1 in this stub.
        /// </summary>
        public static int NameToLayer(string layerName) => layerName == "UI" ? 5 : layerName == "Default" ? 0 : -1;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);

        public static void LogError(object message) => Console.WriteLine("Error: " + message);

        public static void LogException(Exception exception) => Console.WriteLine("Exception: " + exception);
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute
    {
        public readonly float min, max;

        public RangeAttribute(float min, float max)
        {
            this.min = min;
            this.max = max;
        }
    }
}
