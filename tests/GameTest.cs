/*
 * Base for all the test classes. Each instance redirects Console output into its own log, which
 * tests search to see what the game printed. Dispose closes the game, resets the static flags and
 * message handlers that would otherwise carry into the next test, and restores the console.
 * StartGame builds an Init object and runs one frame, and Frames and FramesUntil advance the
 * engine. Click replays a pointer tap, while MakeBundle, Wav and Png make assets to load. Tests
 * run one at a time because the game, console and flags are shared by the whole process.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Threading;
using ETModel;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Starts the game as Unity does (an Init object, then frames), reads what it logs, and
    /// closes it after each test.
    /// </summary>
    public abstract class GameTest : IDisposable
    {
        /// <summary>
        /// Collects everything written through Console while the test runs.
        /// </summary>
        private readonly StringWriter log = new StringWriter();
        /// <summary>
        /// The Console.Out in place when the test is built; Dispose puts it back.
        /// </summary>
        private readonly TextWriter console = Console.Out;
        private GameObject init;

        // The tests play an Android device, as the example does; SDKManager picks its bridge once.
        static GameTest()
        {
            // A static constructor runs once per AppDomain, so the separate domain made in
            // ADesktopStartUsesTheDefaultSDK never gets this setting.
            Application.platform = RuntimePlatform.Android;
        }

        protected GameTest()
        {
            Console.SetOut(this.log);
        }

        protected string Logged => this.log.ToString();

        protected static UIComponent UIs => Game.Scene.GetComponent<UIComponent>();

        protected void StartGame()
        {
            // A second StartGame destroys the earlier Init before making a new one. The single
            // frame that follows lets Init start the game.
            if (this.init != null)
            {
                UnityEngine.Object.Destroy(this.init);
            }
            this.init = new GameObject("Init");
            this.init.AddComponent<Init>();
            Frames(1);
        }

        /// <summary>
        /// deltaTime is passed to every frame. sleep adds real time between frames, for work that
        /// finishes on the clock rather than per frame, such as file requests.
        /// </summary>
        protected static void Frames(int count, float deltaTime = 0.02f, int sleep = 0)
        {
            for (int i = 0; i < count; i++)
            {
                Engine.Frame(deltaTime);
                Thread.Sleep(sleep);
            }
        }

        /// <summary>
        /// Runs frames until the condition holds, for at most five seconds.
        /// </summary>
        protected static void FramesUntil(Func<bool> condition)
        {
            DateTime end = DateTime.Now.AddSeconds(5);
            // The condition is checked first, so no frame runs when it already holds, and each
            // frame sleeps 10 ms. The final assert fails the test if five seconds pass without the
            // condition holding.
            while (!condition() && DateTime.Now < end)
            {
                Frames(1, 0.02f, 10);
            }
            Assert.True(condition());
        }

        /// <summary>
        /// A closed loading panel unloads unused assets 200 ms later, at a frame.
        /// </summary>
        protected void WaitForUnload()
        {
            FramesUntil(() => this.Logged.Contains("Unloading unused Assets"));
        }

        protected static void Click(GameObject go)
        {
            // Calls the down, up and click handlers on the object's own components, in the order a
            // real tap raises them. Children and event raycasts are not involved.
            PointerEventData data = new PointerEventData();
            foreach (IPointerDownHandler handler in go.GetComponents<IPointerDownHandler>())
            {
                handler.OnPointerDown(data);
            }
            foreach (IPointerUpHandler handler in go.GetComponents<IPointerUpHandler>())
            {
                handler.OnPointerUp(data);
            }
            foreach (IPointerClickHandler handler in go.GetComponents<IPointerClickHandler>())
            {
                handler.OnPointerClick(data);
            }
        }

        /// <summary>
        /// Writes an asset bundle (a zip of assets) to StreamingAssets.
        /// </summary>
        protected static void MakeBundle(string name, string entry, byte[] data)
        {
            // The bundle replaces any existing file of the same name. The entry name carries an
            // extension that lookups omit, so poping.wav is read back as poping.
            Directory.CreateDirectory(Application.streamingAssetsPath);
            using (FileStream file = File.Create(Path.Combine(Application.streamingAssetsPath, name)))
            using (ZipArchive zip = new ZipArchive(file, ZipArchiveMode.Create))
            using (Stream stream = zip.CreateEntry(entry).Open())
            {
                stream.Write(data, 0, data.Length);
            }
        }

        /// <summary>
        /// A mono 16-bit PCM wave of the given samples.
        /// </summary>
        protected static byte[] Wav(params short[] samples)
        {
            // The header is written in order: the RIFF size (36 header bytes plus the data), a
            // 16-byte fmt chunk, format 1 (PCM), 1 channel, 8000 Hz, 16000 bytes per second,
            // 2-byte blocks and 16 bits. For example, three samples give a data size of 6 and a
            // RIFF size of 42.
            MemoryStream stream = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(stream);
            writer.Write("RIFF".ToCharArray());
            writer.Write(36 + samples.Length * 2);
            writer.Write("WAVEfmt ".ToCharArray());
            writer.Write(16);
            writer.Write((short)1);
            writer.Write((short)1);
            writer.Write(8000);
            writer.Write(16000);
            writer.Write((short)2);
            writer.Write((short)16);
            writer.Write("data".ToCharArray());
            writer.Write(samples.Length * 2);
            foreach (short sample in samples)
            {
                writer.Write(sample);
            }
            return stream.ToArray();
        }

        /// <summary>
        /// PNG bytes for a texture asset; the resources test expects a width of 1.
        /// </summary>
        protected static readonly byte[] Png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg==");

        public virtual void Dispose()
        {
            // Game.Close runs while Init still exists. The AppHelper flags and the message
            // registry are static, so they are reset here by hand.
            Game.Close();
            if (this.init != null)
            {
                UnityEngine.Object.Destroy(this.init);
            }
            MessageSystem<string>.Clear();
            AppHelper.LanchLogoEnd = false;
            AppHelper.DownLoadEnd = false;
            Console.SetOut(this.console);
        }
    }
}
