/*
 * Drives the helper extension methods for buttons, value controls, video players, and pointer,
 * drag and trigger handlers through the stub Unity classes, then asserts on what their registered
 * actions record. Each test builds bare GameObjects, registers actions through a helper, and
 * raises events by hand. Down and Up stand in for the event system: they call the button's
 * PointerHandler directly, and Up then raises the click. xUnit makes a new instance for each test,
 * so the shared button and counter start fresh, and Dispose destroys the button before the base
 * class cleans up.
 */
using System.Collections.Generic;
using ETModel;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Video;
using Xunit;

namespace Tests
{
    public class ActionHelperTests : GameTest
    {
        private readonly Button button = new GameObject("Button").AddComponent<Button>();
        private readonly PointerEventData data = new PointerEventData();
        /// <summary>
        /// Counts how often the registered click actions ran; most asserts read it.
        /// </summary>
        private int runs;

        /// <summary>
        /// Button itself adds no PointerHandler, so Down and Up hit a null handler unless an
        /// earlier helper call has attached one.
        /// </summary>
        private void Down()
        {
            this.button.GetComponent<PointerHandler>().OnPointerDown(this.data);
        }

        private void Up()
        {
            this.button.GetComponent<PointerHandler>().OnPointerUp(this.data);
            // The click follows the release, the order Unity's event system uses for a press and
            // release on the same object.
            this.button.OnPointerClick(this.data);
        }

        [Fact]
        public void AClickRunsTheActionOnceAndPlaysPoping()
        {
            this.StartGame();
            this.button.Add(() => this.runs++);
            Click(this.button.gameObject);
            Assert.Equal(1, this.runs);
            // No sound bundle is loaded yet, so the click is expected to run the action without
            // creating a one-shot audio object.
            Assert.True(GameObject.Find("One shot audio") == null);

            MakeBundle("sounds.unity3d", "poping.wav", Wav(0, 100));
            ResourcesComponent.Instance.LoadBundle("sounds.unity3d");
            // The count expected after the next click is 2, not 3, so this second Add is expected
            // to leave a single listener rather than two.
            this.button.Add(() => this.runs++);
            this.Down();
            // Pressing is expected to enlarge the button to 1.1 times its scale, and releasing to
            // restore it.
            Assert.Equal(1.1f * Vector3.one, this.button.transform.localScale);
            this.Up();
            Assert.Equal(Vector3.one, this.button.transform.localScale);
            Assert.Equal(2, this.runs);
            GameObject sound = GameObject.Find("One shot audio");
            Assert.Equal("poping", sound.GetComponent<AudioSource>().clip.name);
            // Objects stay findable until destroyed, and this test's first check expects no such
            // object, so it is removed here.
            Object.Destroy(sound);
        }

        [Fact]
        public void AClickThatEndsALongPressRunsNothing()
        {
            this.StartGame();
            bool longPress = false;
            this.button.Add(() => this.runs++);
            this.button.AddLongPress(() => longPress = true, 0.1f);
            Assert.Equal(0.2f, this.button.GetComponent<PointerHandler>().PressTimes);
            this.Down();
            // The held time is expected to pass PressTimes, so the long press fires and the click
            // that ends it runs no click action.
            Frames(3, 0.1f);
            this.Up();
            Assert.True(longPress);
            Assert.Equal(0, this.runs);
        }

        [Fact]
        public void ANullButtonLogs()
        {
            Button none = null;
            // An extension method can be called on a null receiver, so this does not throw; the
            // helper is expected to log instead.
            none.Add(() => this.runs++);
            Assert.Contains("Button add Listener is null", this.Logged);
        }

        [Fact]
        public void TheThirdQuickDownStartsANewPair()
        {
            this.button.AddDoubleClick(() => this.runs++);
            // Four quick down-up pairs with no frames between them are expected to give two double
            // clicks: pairs one and two, then three and four, because the third down starts a new
            // pair instead of closing one with the second.
            for (int i = 0; i < 4; i++)
            {
                this.Down();
                this.Up();
            }
            Assert.Equal(2, this.runs);
        }

        [Fact]
        public void DownAndUpRunTheirActions()
        {
            List<string> got = new List<string>();
            this.button.AddDownAndUp(() => got.Add("down"), () => got.Add("up"));
            this.Down();
            this.Up();
            Assert.Equal(new[] { "down", "up" }, got);
        }

        [Fact]
        public void RemoveAllAndRemoveDropListeners()
        {
            // Kept in a variable so that Remove gets the same delegate that Add registered.
            System.Action count = () => this.runs++;
            this.button.onClick.AddListener(() => this.runs += 10);
            this.button.onClick.Add(count);
            this.button.onClick.Invoke();
            // Both listeners run: 10 + 1 = 11.
            Assert.Equal(11, this.runs);

            this.button.Remove(count);
            this.button.onClick.Invoke();
            // Only the +10 listener is left: 11 + 10 = 21.
            Assert.Equal(21, this.runs);

            this.button.RemoveAll();
            this.button.onClick.Invoke();
            // RemoveAll also drops the listener added directly through AddListener, so the count
            // stays at 21.
            Assert.Equal(21, this.runs);
        }

        [Fact]
        public void ValueControlsHandOnTheirValues()
        {
            List<object> got = new List<object>();
            Toggle toggle = new GameObject("Toggle").AddComponent<Toggle>();
            toggle.graphic = new GameObject("Check").AddComponent<Text>();
            toggle.Add(on => got.Add(on));
            // The stub Toggle never touches graphic, so hiding it here and showing it once isOn is
            // true is the helper's work.
            Assert.False(toggle.graphic.gameObject.activeSelf);
            toggle.isOn = true;
            Assert.True(toggle.graphic.gameObject.activeSelf);

            Slider slider = new GameObject("Slider").AddComponent<Slider>();
            slider.Add(value => got.Add(value));
            // 0.5 lies within the slider's 0 to 1 clamp, so it reaches the listener unchanged.
            slider.value = 0.5f;
            Dropdown dropdown = new GameObject("Dropdown").AddComponent<Dropdown>();
            dropdown.Add(value => got.Add(value));
            dropdown.value = 2;
            InputField input = new GameObject("Input").AddComponent<InputField>();
            input.Add(text => got.Add(text));
            input.AddEditEnd(text => got.Add("end " + text));
            input.text = "abc";
            // Setting text raises only onValueChanged; the stub never raises onEndEdit, so the
            // test invokes it by hand.
            input.onEndEdit.Invoke("abc");
            // The values are boxed, so each must keep its type to compare equal: the float 0.5f
            // and the int 2.
            Assert.Equal(new object[] { true, 0.5f, 2, "abc", "end abc" }, got);
        }

        [Fact]
        public void VideoPlayerEventsReachTheirCallbacks()
        {
            List<string> got = new List<string>();
            VideoPlayer player = new GameObject("Video").AddComponent<VideoPlayer>();
            player.length = 0.1;
            player.AddPrepareCompleted(source => got.Add("prepared"));
            player.AddLoopPointReached(source => got.Add("end"));
            // Registering a null callback is expected neither to throw nor to add a second "end".
            player.AddLoopPointReached(null);
            player.AddErrorReceived((source, message) => got.Add(message));
            player.Prepare();
            // The stub finishes preparing only on an Update in a frame after the one Prepare ran
            // in, and the test relies on Frames(1) to reach it.
            Frames(1);
            player.Play();
            // These frames are expected to carry play time past the 0.1 length, so
            // loopPointReached fires once; the stub then stops playing, so it never fires again.
            Frames(10);
            VideoPlayer broken = new GameObject("Broken").AddComponent<VideoPlayer>();
            broken.AddErrorReceived((source, message) => got.Add("error"));
            // With length left at 0, the stub's Update reports an error instead of completing
            // preparation; the first player's error callback never fires because its length is
            // 0.1.
            broken.Prepare();
            Frames(1);
            Assert.Equal(new[] { "prepared", "end", "error" }, got);
        }

        [Fact]
        public void EnterAndExitReachTheirActions()
        {
            List<string> got = new List<string>();
            PointerHandler handler = this.button.transform.GetPointerHandler();
            // Both lookups are expected to return the same handler, so asking again adds no second
            // component.
            Assert.Same(handler, this.button.gameObject.GetPointerHandler());
            handler.OnPointerEnterAction = d => got.Add("enter");
            handler.OnPointerExitAction = d => got.Add("exit");
            handler.OnPointerEnter(this.data);
            handler.OnPointerExit(this.data);
            Assert.Equal(new[] { "enter", "exit" }, got);
        }

        [Fact]
        public void ADragMovesTheObjectAndMayPutItBack()
        {
            GameObject go = new GameObject("Drag");
            List<string> got = new List<string>();
            DragHandler handler = go.AddDragHandler(() => got.Add("start"), () => got.Add("end"));
            PointerEventData drag = new PointerEventData { delta = new Vector2(3, 4) };
            handler.OnBeginDrag(drag);
            handler.OnDrag(drag);
            handler.OnEndDrag(drag);
            // One drag moves the object by the delta: (0, 0, 0) + (3, 4, 0).
            Assert.Equal(new Vector3(3, 4, 0), go.transform.position);
            Assert.Equal(new[] { "start", "end" }, got);

            // A second call is expected to return the existing handler, now set to put the object
            // back when the drag ends.
            Assert.Same(handler, go.AddDragHandler(restorePostion: true));
            handler.OnBeginDrag(drag);
            handler.OnDrag(drag);
            // The second drag adds the delta again: (3 + 3, 4 + 4, 0) = (6, 8, 0).
            Assert.Equal(new Vector3(6, 8, 0), go.transform.position);
            handler.OnEndDrag(drag);
            // Ending the drag restores the position held when it began.
            Assert.Equal(new Vector3(3, 4, 0), go.transform.position);

            go.EnableDragHandler(false);
            handler.OnBeginDrag(drag);
            handler.OnDrag(drag);
            Assert.Equal(new Vector3(3, 4, 0), go.transform.position);
            // Still 2, so the second drag ran no actions either: the second AddDragHandler call,
            // made without actions, is expected to leave none registered.
            Assert.Equal(2, got.Count);
        }

        [Fact]
        public void EnableDragHandlerWithoutOneLogsAndAddsNone()
        {
            GameObject go = new GameObject("NoDrag");
            go.EnableDragHandler(true);
            Assert.Contains("EnableDragHandler obj.name:NoDrag  DragHandler == null", this.Logged);
            // The stub's Object == treats a missing component as null, and a destroyed one as
            // well.
            Assert.True(go.GetComponent<DragHandler>() == null);
        }

        [Fact]
        public void ATriggerReachesTheCollisionHandler()
        {
            GameObject go = new GameObject("Body");
            CollsionHandler handler = go.GetCollsionHandler();
            Assert.Same(handler, go.GetCollsionHandler());
            Collider2D entered = null;
            handler.OnTriggerEnter2DAction = other => entered = other;
            BoxCollider2D collider = new GameObject("Wall").AddComponent<BoxCollider2D>();
            // SendMessage passes the collider to each MonoBehaviour on the live Body object, and
            // the handler is expected to forward it to OnTriggerEnter2DAction.
            go.SendMessage("OnTriggerEnter2D", collider);
            Assert.Same(collider, entered);
        }

        public override void Dispose()
        {
            // Objects are kept in the shared Engine.objects list across tests, so the button is
            // destroyed to keep it out of later lookups; this runs before the base class's
            // cleanup.
            Object.Destroy(this.button.gameObject);
            base.Dispose();
        }
    }
}
