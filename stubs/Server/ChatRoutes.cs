// Part of the server stand-in: the chat API, the realtime API (device tokens), chat image uploads and the chat pushes over MQTT.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.StaticFiles;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SolsaNo.Server
{
    public static class ChatRoutes
    {
        public static void Map(WebApplication app, Store store, Broker broker)
        {
            app.MapPost("/api/users", async (HttpContext ctx) =>
            {
                var user = await AppRoutes.Body<JObject>(ctx);
                return AppRoutes.WithUser(store, ctx, _ => AppRoutes.Json(store.Save("chatUsers", user)));
            });

            app.MapGet("/api/Channels", (HttpContext ctx, Guid userId) => AppRoutes.WithUser(store, ctx, _ =>
                AppRoutes.Json(store["channels"].Where(c => Member(c, userId) != null).Select(c => View(store, c, userId)))));

            app.MapGet("/api/Channels/{channelId:guid}", (HttpContext ctx, Guid channelId, Guid userId) => AppRoutes.WithUser(store, ctx, _ =>
            {
                var channel = store.Find("channels", channelId);
                return channel == null ? Results.NotFound() : AppRoutes.Json(View(store, channel, userId));
            }));

            // The channel of a member set is found by its key (the sorted member ids) or created.
            app.MapPost("/api/channels", async (HttpContext ctx) =>
            {
                var dto = await AppRoutes.Body<JObject>(ctx);
                return AppRoutes.WithUser(store, ctx, caller =>
                {
                    var users = ((JArray)dto["Members"]).Cast<JObject>().ToList();
                    foreach (var user in users.Where(u => store.Find("chatUsers", (Guid)u["Id"]) == null))
                        store.Save("chatUsers", user);
                    var ids = users.Select(u => (Guid)u["Id"]).Distinct().OrderBy(id => id).ToList();
                    var key = Convert.ToBase64String(ids.SelectMany(id => id.ToByteArray()).ToArray());
                    var channel = store["channels"].FirstOrDefault(c => (string)c["MemberKey"] == key);
                    if (channel == null)
                    {
                        var channelId = Guid.NewGuid();
                        channel = new JObject
                        {
                            ["Id"] = channelId,
                            ["MemberKey"] = key,
                            ["Members"] = new JArray(ids.Select(id => new JObject { ["Id"] = Guid.NewGuid(), ["UserId"] = id, ["UnreadCount"] = 0, ["Hidden"] = false })),
                            ["LastMessageSenderId"] = Guid.Empty,
                            ["LastMessageText"] = null,
                            ["LastMessageDate"] = null,
                        };
                        store["channels"].Add(channel);
                    }
                    return AppRoutes.Json(View(store, channel, (Guid)caller["Id"]));
                });
            });

            app.MapGet("/api/Channels/MarkRead", async (HttpContext ctx, Guid channelId, Guid userId) =>
            {
                var read = false;
                var result = AppRoutes.WithUser(store, ctx, _ =>
                {
                    var member = Member(store.Find("channels", channelId), userId);
                    if (member == null)
                        return Results.NotFound();
                    member["UnreadCount"] = 0;
                    read = true;
                    return Results.Ok();
                });
                if (read)
                    await Push(broker, userId, "ChatClearUnread", channelId, null);
                return result;
            });

            app.MapGet("/api/Channels/MarkHidden", (HttpContext ctx, Guid channelId, Guid userId, bool hidden) => AppRoutes.WithUser(store, ctx, _ =>
            {
                var member = Member(store.Find("channels", channelId), userId);
                if (member == null)
                    return Results.NotFound();
                member["Hidden"] = hidden;
                return Results.Ok();
            }));

            app.MapGet("/api/messages", (HttpContext ctx, Guid channelId, Guid? lastMessageId, int? take) => AppRoutes.WithUser(store, ctx, _ =>
            {
                var messages = store["messages"].Where(m => (Guid)m["ChannelId"] == channelId).OrderBy(m => (DateTimeOffset)m["Date"]).ToList();
                var after = messages.FindIndex(m => (Guid)m["Id"] == lastMessageId);
                return AppRoutes.Json(messages.Skip(after + 1).Take(take ?? 1000));
            }));

            // Stores the message under the sender's id, counts it unread for the others, shows the channel again
            // to whoever hid it, and pushes it to every member.
            app.MapPost("/api/messages", async (HttpContext ctx) =>
            {
                var dto = await AppRoutes.Body<JObject>(ctx);
                JObject message = null;
                List<Guid> members = null;
                var result = AppRoutes.WithUser(store, ctx, _ =>
                {
                    var channel = store.Find("channels", (Guid)dto["ChannelId"]);
                    if (channel == null)
                        return Results.NotFound();
                    message = new JObject
                    {
                        ["Id"] = dto["MessageId"],
                        ["ChannelId"] = dto["ChannelId"],
                        ["SenderId"] = dto["SenderId"],
                        ["Text"] = dto["Text"],
                        ["ImageUrl"] = dto["ImageUrl"],
                        ["ImageAspectRatio"] = dto["ImageAspectRatio"],
                        ["Date"] = DateTimeOffset.UtcNow,
                        ["MessageType"] = dto["MessageType"],
                        ["CustomMessageType"] = dto["CustomMessageType"],
                        ["CustomMessageData"] = dto["CustomMessageData"],
                    };
                    store["messages"].Add(message);
                    channel["LastMessageSenderId"] = message["SenderId"];
                    channel["LastMessageText"] = message["Text"];
                    channel["LastMessageDate"] = message["Date"];
                    foreach (var member in channel["Members"])
                    {
                        if ((Guid)member["UserId"] != (Guid)message["SenderId"])
                            member["UnreadCount"] = (int)member["UnreadCount"] + 1;
                        member["Hidden"] = false;
                    }
                    members = channel["Members"].Select(m => (Guid)m["UserId"]).ToList();
                    return AppRoutes.Json(message);
                });
                if (message != null)
                    foreach (var userId in members)
                        await Push(broker, userId, userId == (Guid)message["SenderId"] ? "ChatFromMe" : "ChatToMe", (Guid)message["ChannelId"], message);
                return result;
            });

            app.MapPost("/api/users/{userId:guid}/DeviceTokens", (HttpContext ctx, Guid userId, string token, string platform, Guid appId) => AppRoutes.WithUser(store, ctx, _ =>
            {
                store["deviceTokens"].RemoveAll(t => (string)t["Token"] == token);
                store["deviceTokens"].Add(new JObject { ["UserId"] = userId, ["Token"] = token, ["Platform"] = platform, ["AppId"] = appId });
                return Results.Ok();
            }));

            app.MapDelete("/api/users/{userId:guid}/DeviceTokens", (HttpContext ctx, Guid userId, string token) => AppRoutes.WithUser(store, ctx, _ =>
            {
                store["deviceTokens"].RemoveAll(t => (Guid)t["UserId"] == userId && (string)t["Token"] == token);
                return Results.Ok();
            }));

            app.MapPost("/image/chat", async (HttpContext ctx) =>
            {
                var file = (await ctx.Request.ReadFormAsync()).Files.GetFile("file");
                if (file == null)
                    return Results.BadRequest("a file part named file is required");
                using var data = new MemoryStream();
                await file.CopyToAsync(data);
                if (!new FileExtensionContentTypeProvider().TryGetContentType(file.FileName, out var contentType))
                    contentType = "application/octet-stream";
                return AppRoutes.WithUser(store, ctx, _ =>
                {
                    var image = store.Save("images", new JObject { ["ContentType"] = contentType, ["Data"] = data.ToArray() });
                    return AppRoutes.Json(new { Url = $"{ctx.Request.Scheme}://{ctx.Request.Host}/images/{image["Id"]}" });
                });
            });

            app.MapGet("/images/{id:guid}", (Guid id) =>
            {
                lock (store.Lock)
                {
                    var image = store.Find("images", id);
                    return image == null ? Results.NotFound() : Results.Bytes((byte[])image["Data"], (string)image["ContentType"]);
                }
            });
        }

        static JToken Member(JObject channel, Guid userId) =>
            channel?["Members"].FirstOrDefault(m => (Guid)m["UserId"] == userId);

        /// <summary>
        /// A channel as the viewer's row (UserChannelViewModel's fields): the viewer's unread count and hidden flag.
        /// </summary>
        static JObject View(Store store, JObject channel, Guid viewer)
        {
            var me = Member(channel, viewer);
            return new JObject
            {
                ["Id"] = channel["Id"],
                ["MemberKey"] = channel["MemberKey"],
                ["Members"] = new JArray(channel["Members"].Select(m => new JObject
                {
                    ["Id"] = m["Id"],
                    ["UserId"] = m["UserId"],
                    ["ChannelId"] = channel["Id"],
                    ["UnreadCount"] = m["UnreadCount"],
                    ["User"] = store.Find("chatUsers", (Guid)m["UserId"]),
                })),
                ["UserId"] = viewer,
                ["LastMessageSenderId"] = channel["LastMessageSenderId"],
                ["LastMessageText"] = channel["LastMessageText"],
                ["LastMessageDate"] = channel["LastMessageDate"],
                ["UnreadCount"] = me?["UnreadCount"] ?? 0,
                ["Hidden"] = me?["Hidden"] ?? false,
            };
        }

        /// <summary>
        /// A PushData on the user's topic, the one the app's InitChat subscribes to.
        /// </summary>
        static Task Push(Broker broker, Guid userId, string type, Guid channelId, JObject message) =>
            broker.PublishAsync($"users/{userId}", JsonConvert.SerializeObject(new { BravoTix = true, Type = type, ChannelId = channelId, Message = message, Complete = true }));
    }
}
