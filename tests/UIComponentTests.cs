/*
 * Tests of UIComponent. Get and Remove of a panel that is not open do nothing harmful. A factory
 * whose prefab file is missing returns null from Create and registers nothing. At start, the
 * canvas scaler is set from the screen size against a 1280x720 reference.
 */
using System;
using System.IO;
using ETModel;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class UIComponentTests : GameTest
    {
        [Fact]
        public void GetAndRemoveOfAPanelThatIsNotOpen()
        {
            this.StartGame();
            Assert.Null(UIs.Get("TipsPanel_NS"));
            UIs.Remove("TipsPanel_NS");
            Assert.Null(UIs.Get("TipsPanel_NS"));

            // A factory that cannot load its view logs the error and gives null.
            string view = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources", "UI", "TipsPanel_NS.prefab");
            // Moving the prefab aside hides the view from the loader, and the finally block moves
            // it back so later tests still find it.
            File.Move(view, view + ".away");
            try
            {
                Assert.Null(UIs.Create("TipsPanel_NS"));
            }
            finally
            {
                File.Move(view + ".away", view);
            }
            Assert.Null(UIs.Get("TipsPanel_NS"));
        }

        [Theory]
        [InlineData(2340, 1080, 1)]
        [InlineData(1280, 720, 0)]
        public void TheCanvasScalesAgainst1280x720(int width, int height, float match)
        {
            // The screen size must be set before StartGame, because the scaler reads it at start;
            // it is put back to 1280x720 right after. By the cases, 2340x1080 gives match 1 and
            // 1280x720 gives match 0.
            Screen.width = width;
            Screen.height = height;
            this.StartGame();
            Screen.width = 1280;
            Screen.height = 720;
            GameObject canvas = GameObject.Find("UICanvas");
            CanvasScaler scaler = canvas.GetComponent<CanvasScaler>();
            Assert.Equal(new Vector2(1280, 720), scaler.referenceResolution);
            Assert.Equal(match, scaler.matchWidthOrHeight);
            // Panels are created as children of UICanvas.
            Assert.Same(canvas.transform, UIs.Get("DownloadPanel_NS").GameObject.transform.parent);
        }
    }
}
