/*
 * Exercises TinyMessengerHub directly, with a fresh hub in each test. The tests cover delivery by
 * message type, filters, disposal of subscription tokens, weak versus kept references to handlers,
 * and the callback of asynchronous publishing. Two private message types let a test show that
 * publishing one type skips handlers of the other.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using TinyMessenger;
using Xunit;

namespace SolsaNo.Tests
{
    public class TinyMessengerHubTests
    {
        /// <summary>
        /// Carries text so a handler can record which message reached it.
        /// </summary>
        class TestMessage : ITinyMessage
        {
            public TestMessage(string text) { Text = text; }
            public object Sender => null;
            public string Text { get; }
        }

        class OtherMessage : ITinyMessage
        {
            public object Sender => null;
        }

        /// <summary>
        /// Handles messages through an instance method, so whether the hub keeps the instance alive
        /// decides whether it is still called after collection.
        /// </summary>
        class Subscriber
        {
            readonly List<string> calls;
            readonly string name;
            public Subscriber(List<string> calls, string name) { this.calls = calls; this.name = name; }
            public void Receive(TestMessage message) => calls.Add(name);
        }

        [Fact]
        public void Publish_ReachesSubscribersOfThatTypeOnly()
        {
            var hub = new TinyMessengerHub();
            var calls = new List<string>();
            hub.Subscribe<TestMessage>(m => calls.Add(m.Text));
            hub.Subscribe<OtherMessage>(m => calls.Add("other"));

            hub.Publish(new TestMessage("hello"));

            Assert.Equal(new[] { "hello" }, calls);
        }

        [Theory]
        [InlineData("keep", 1)]
        [InlineData("skip", 0)]
        public void Filter_DecidesDelivery(string text, int expected)
        {
            var hub = new TinyMessengerHub();
            var count = 0;
            // The second lambda is a filter, and the handler runs only when it returns true. With
            // "skip" the count stays 0.
            hub.Subscribe<TestMessage>(m => count++, m => m.Text == "keep");

            hub.Publish(new TestMessage(text));

            Assert.Equal(expected, count);
        }

        [Fact]
        public void DisposedToken_Unsubscribes()
        {
            var hub = new TinyMessengerHub();
            var count = 0;
            var token = hub.Subscribe<TestMessage>(m => count++);

            // Disposing the token removes the subscription before anything is published.
            token.Dispose();
            hub.Publish(new TestMessage("x"));

            Assert.Equal(0, count);
        }

        [Fact]
        public void GoneWeakSubscriber_IsNotCalled_PlainSubscriptionIsKept()
        {
            var hub = new TinyMessengerHub();
            var calls = new List<string>();
            SubscribeAndDrop(hub, calls);

            // Collecting and waiting for finalizers frees the Subscriber that only the hub
            // referenced weakly.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            hub.Publish(new TestMessage("x"));

            // Only "plain" is recorded, so the weakly held handler was dropped while the default
            // subscription kept its target alive.
            Assert.Equal(new[] { "plain" }, calls);
        }

        /// <summary>
        /// NoInlining keeps the Subscriber instances out of the test method's frame, so no local
        /// variable holds them alive through the collection.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static void SubscribeAndDrop(TinyMessengerHub hub, List<string> calls)
        {
            // Passing false asks the hub to hold this handler weakly; the next line keeps the
            // default.
            hub.Subscribe<TestMessage>(new Subscriber(calls, "weak").Receive, false);
            hub.Subscribe<TestMessage>(new Subscriber(calls, "plain").Receive);
        }

        [Fact]
        public async Task PublishAsync_CallsBackAfterDelivery()
        {
            var hub = new TinyMessengerHub();
            var delivered = false;
            var callback = new TaskCompletionSource<IAsyncResult>();
            hub.Subscribe<TestMessage>(m => delivered = true);

            // The callback completes the TaskCompletionSource; the 10-second WaitAsync bounds the
            // test if it never fires.
            hub.PublishAsync(new TestMessage("x"), result => callback.SetResult(result));

            var asyncResult = await callback.Task.WaitAsync(TimeSpan.FromSeconds(10));
            Assert.True(asyncResult.IsCompleted);
            // delivered is already true when the callback has run, so delivery happens before the
            // callback.
            Assert.True(delivered);
        }
    }
}
