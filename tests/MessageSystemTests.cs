/*
 * Tests the static MessageSystem<string> registry. Handlers are kept per key, Broadcast calls
 * those whose parameter types match its arguments, and errors are logged rather than thrown. The
 * state is static, so GameTest.Dispose clears it after each test; these tests never start the
 * game.
 */
using System;
using System.Collections.Generic;
using ETModel;
using Xunit;

namespace Tests
{
    public class MessageSystemTests : GameTest
    {
        [Fact]
        public void BroadcastReachesHandlersOfEachArity()
        {
            List<string> got = new List<string>();
            // zero and one are kept in locals because Remove needs the same delegate instances.
            Action zero = () => got.Add("0");
            Action<int> one = a => got.Add($"1:{a}");
            MessageSystem<string>.Add("zero", zero);
            MessageSystem<string>.Add<int>("one", one);
            MessageSystem<string>.Add<int, string>("two", (a, b) => got.Add($"2:{a}{b}"));
            MessageSystem<string>.Add<int, int, int>("three", (a, b, c) => got.Add($"3:{a + b + c}"));
            MessageSystem<string>.Add<int, int, int, int>("four", (a, b, c, d) => got.Add($"4:{a + b + c + d}"));

            MessageSystem<string>.Broadcast("zero");
            MessageSystem<string>.Broadcast("one", 1);
            MessageSystem<string>.Broadcast("two", 2, "x");
            MessageSystem<string>.Broadcast("three", 1, 1, 1);
            MessageSystem<string>.Broadcast("four", 1, 1, 1, 1);
            Assert.Equal(new[] { "0", "1:1", "2:2x", "3:3", "4:4" }, got);

            MessageSystem<string>.Remove("zero", zero);
            MessageSystem<string>.Remove<int>("one", one);
            MessageSystem<string>.Broadcast("zero");
            MessageSystem<string>.Broadcast("one", 1);
            // Both removed handlers stay silent, so the count stays at the five entries added
            // above.
            Assert.Equal(5, got.Count);
        }

        [Fact]
        public void AHandlerOfAnotherSignatureIsSkipped()
        {
            float got = 0;
            MessageSystem<string>.Add<float>("progress", p => got = p);
            // The int argument does not match the float handler and is skipped without error. Only
            // a float argument reaches it.
            MessageSystem<string>.Broadcast("progress", 1);
            Assert.Equal(0, got);
            MessageSystem<string>.Broadcast("progress", 1f);
            Assert.Equal(1, got);
        }

        [Fact]
        public void DuplicateAddAndUnknownRemoveAreLoggedErrors()
        {
            int count = 0;
            Action handler = () => count++;
            MessageSystem<string>.Add("key", handler);
            // The same delegate added twice is registered only once and logs an error, so one
            // broadcast counts one call.
            MessageSystem<string>.Add("key", handler);
            Assert.Contains("事件注册失败,事件已经注册 key", this.Logged);
            MessageSystem<string>.Broadcast("key");
            Assert.Equal(1, count);

            MessageSystem<string>.Remove("none", handler);
            Assert.Contains("事件注销失败,事件没有注册 none", this.Logged);
        }

        [Fact]
        public void AThrowingHandlerDoesNotStopTheRest()
        {
            int count = 0;
            // The exception is caught and logged for that handler alone, so the second handler
            // still runs.
            MessageSystem<string>.Add("key", () => throw new InvalidOperationException("boom"));
            MessageSystem<string>.Add("key", () => count++);
            MessageSystem<string>.Broadcast("key");
            Assert.Equal(1, count);
            Assert.Contains("boom", this.Logged);
        }

        [Fact]
        public void RemoveKeyAndClearDropEveryHandler()
        {
            int count = 0;
            MessageSystem<string>.Add("a", () => count++);
            MessageSystem<string>.Add("b", () => count++);
            // Remove without a delegate drops the whole key, and broadcasting it then logs an
            // error. Clear empties every key, so removing b afterwards also logs.
            MessageSystem<string>.Remove("a");
            MessageSystem<string>.Broadcast("a");
            Assert.Contains("事件派发失败,事件没有注册 a", this.Logged);
            MessageSystem<string>.Clear();
            MessageSystem<string>.Broadcast("b");
            Assert.Equal(0, count);
            MessageSystem<string>.Remove("b");
            Assert.Contains("事件注销失败,事件没有注册 b", this.Logged);
        }
    }
}
