/*
 * Drives the generated API clients against an in-process handler and checks what they send. The
 * handler records each request with its body read as text and answers through a lambda. Each test
 * builds one handler, passes it to one or more service classes with a base URI and an auth value,
 * and awaits the calls. It then inspects Requests by index, in the order the calls were awaited.
 * The lambda picks a response by path, so one handler can serve several endpoints in the same
 * test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using BravoTix.Client.Apis;
using User = BravoTix.Common.Models.User;
using JalneRo.Dtos;
using Xunit;

namespace SolsaNo.Tests
{
    /// <summary>
    /// Stands for a server in-process: records each request and answers through the given function.
    /// </summary>
    class FakeHttpHandler : HttpMessageHandler
    {
        /// <summary>
        /// Receives both the request and its body text, so a test can echo the body back as the
        /// response.
        /// </summary>
        readonly Func<HttpRequestMessage, string, HttpResponseMessage> answer;

        public FakeHttpHandler(Func<HttpRequestMessage, string, HttpResponseMessage> answer)
        {
            this.answer = answer;
        }

        /// <summary>
        /// Appended under a lock because SendAsync can run for several requests at once. With
        /// sequential awaits, index 0 is the first call, index 1 the second, and so on.
        /// </summary>
        public List<(HttpRequestMessage Request, string Body)> Requests { get; } = new List<(HttpRequestMessage, string)>();

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            // Reads the body before answering so multipart and JSON content can be checked as text
            // later; requests without content record null.
            var body = request.Content == null ? null : await request.Content.ReadAsStringAsync();
            lock (Requests)
            {
                Requests.Add((request, body));
            }
            return answer(request, body);
        }

        /// <summary>
        /// Wraps the given text in a 200 response, which is enough for the clients to deserialize
        /// it.
        /// </summary>
        public static HttpResponseMessage Json(string json) =>
            new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(json) };
    }

    public class RestLessTemplateTests
    {
        static readonly Uri Base = new Uri("https://chat.solsano.example");
        static readonly Guid UserId = new Guid("11111111-1111-1111-1111-111111111111");
        static readonly Guid ChannelId = new Guid("22222222-2222-2222-2222-222222222222");

        [Fact]
        public async Task PathSegmentAndQueryFilledByName_NullsOmitted()
        {
            // Answers "[]" for the message list and "{}" for anything else, so each call gets the
            // shape it deserializes.
            var server = new FakeHttpHandler((r, b) => FakeHttpHandler.Json(r.RequestUri.AbsolutePath == "/api/messages" ? "[]" : "{}"));
            var api = new ApiService(server, Base, "Bearer abc");

            await api.ChannelsApi.GetChannelAsync(UserId, ChannelId);
            await api.MessagesApi.GetMessages(ChannelId);

            // The channel id fills the path segment, and userId is put in the query by parameter
            // name.
            Assert.Equal($"/api/Channels/{ChannelId}?userId={UserId}", server.Requests[0].Request.RequestUri.PathAndQuery);
            // The test passes no take, yet take=1000 is sent, so the client supplies that value
            // itself; parameters left null do not appear at all.
            Assert.Equal($"/api/messages?channelId={ChannelId}&take=1000", server.Requests[1].Request.RequestUri.PathAndQuery);
            // The auth string given to the constructor reaches the Authorization header unchanged.
            Assert.Equal("Bearer abc", server.Requests[0].Request.Headers.Authorization.ToString());
        }

        [Fact]
        public async Task BoolAndEnumGoByName()
        {
            var server = new FakeHttpHandler((r, b) => new HttpResponseMessage(HttpStatusCode.OK));
            await new ApiService(server, Base, "abc").ChannelsApi.MarkChannelHidden(ChannelId, UserId, true);
            await new RealTimeApiService(server, Base, "abc").RealTimeApi.AddRegistrationToken(UserId, "t 1", DevicePlatform.Android, Guid.Empty);

            // The bool is written as "True", the .NET ToString form, not as lowercase JSON.
            Assert.Equal($"/api/Channels/MarkHidden?channelId={ChannelId}&userId={UserId}&hidden=True", server.Requests[0].Request.RequestUri.PathAndQuery);
            Assert.Equal(HttpMethod.Post, server.Requests[1].Request.Method);
            // The space in "t 1" is escaped as %20 and the enum goes by its name. Guid.Empty is
            // still sent rather than treated as missing. userId appears both in the path and in
            // the query.
            Assert.Equal($"/api/users/{UserId}/DeviceTokens?userId={UserId}&token=t%201&platform=Android&appId={Guid.Empty}",
                server.Requests[1].Request.RequestUri.PathAndQuery);
        }

        [Fact]
        public async Task ContentGoesAsJson_FileAsMultipartPartNamedFile()
        {
            var server = new FakeHttpHandler((r, b) => FakeHttpHandler.Json(
                r.RequestUri.AbsolutePath == "/image/chat" ? "{\"Url\":\"https://resources.solsano.example/1.jpg\"}" : b));
            // A unique name keeps runs from clashing in the shared temp folder.
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".jpg");
            File.WriteAllText(path, "image bytes");

            var user = await new ApiService(server, Base, "abc").UsersApi.CreateOrUpdateUserAsync(new User { Id = UserId, FirstName = "Ann" });
            var upload = await new ResourceApiService(server, Base, "abc").ResourceApi.UploadChatImage(new FileInfo(path));

            Assert.Equal("Ann", user.FirstName);
            Assert.Equal("application/json", server.Requests[0].Request.Content.Headers.ContentType.MediaType);
            Assert.Equal("https://resources.solsano.example/1.jpg", upload.Url);
            // Reading the multipart body as text shows both the part name and the raw file
            // contents.
            Assert.Contains("name=file", server.Requests[1].Body);
            Assert.Contains("image bytes", server.Requests[1].Body);
        }

        [Fact]
        public async Task ErrorStatusThrows()
        {
            var server = new FakeHttpHandler((r, b) => new HttpResponseMessage(HttpStatusCode.InternalServerError));

            // A 500 answer surfaces as HttpRequestException instead of returning normally.
            await Assert.ThrowsAsync<HttpRequestException>(() => new ApiService(server, Base, "abc").ChannelsApi.MarkChannelRead(ChannelId, UserId));
        }
    }
}
