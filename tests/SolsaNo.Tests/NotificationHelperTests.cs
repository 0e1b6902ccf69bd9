/*
 * Checks how CreateChatNotificationBody turns a chat message into a notification body.
 */
using BravoTix.Common;
using BravoTix.Common.Helpers;
using BravoTix.Common.Models;
using Xunit;

namespace SolsaNo.Tests
{
    public class NotificationHelperTests
    {
        /// <summary>
        /// Text bodies keep at most 160 characters: 5 stay 5, and 200 are cut to the first 160.
        /// </summary>
        [Theory]
        [InlineData(5, 5)]
        [InlineData(200, 160)]
        public void TextBody_IsCutTo160(int length, int expectedLength)
        {
            var text = new string('a', length);

            Assert.Equal(text.Substring(0, expectedLength), NotificationHelper.CreateChatNotificationBody(new Message { MessageType = MessageType.Text, Text = text }));
        }

        /// <summary>
        /// An image gives the fixed "Sent a photo", while files and custom messages give null; the
        /// caption text is ignored for all three.
        /// </summary>
        [Theory]
        [InlineData(MessageType.Image, "Sent a photo")]
        [InlineData(MessageType.File, null)]
        [InlineData(MessageType.Custom, null)]
        public void OtherTypes_GiveFixedBodyOrNone(MessageType type, string expected)
        {
            Assert.Equal(expected, NotificationHelper.CreateChatNotificationBody(new Message { MessageType = type, Text = "caption" }));
        }

        [Fact]
        public void ChatNotificationBody_OfNoMessage_IsNull()
        {
            // A null message gives null rather than throwing.
            Assert.Null(NotificationHelper.CreateChatNotificationBody(null));
        }
    }
}
