// Part of the server stand-in: the app API's contact and contact-group routes (per owner) and contact picture uploads.
using System;
using System.IO;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json.Linq;

namespace SolsaNo.Server
{
    public static class ContactRoutes
    {
        public static void Map(WebApplication app, Store store, Broker broker)
        {
            app.MapGet("/Contacts/newrecords", (HttpContext ctx, Guid ownerId) => AppRoutes.WithUser(store, ctx, user =>
            {
                if ((Guid)user["Id"] != ownerId)
                    return Results.StatusCode(StatusCodes.Status403Forbidden);
                var since = Store.ParseDate(ctx.Request.Query["dateTime"]);
                return AppRoutes.Json(store.ChangedSince(Owned(store, "contacts", ownerId), since));
            }));

            app.MapPost("/Contacts", async (HttpContext ctx) =>
            {
                var contact = await AppRoutes.Body<JObject>(ctx);
                return AppRoutes.WithUser(store, ctx, user =>
                {
                    var saved = SaveContact(store, (Guid)user["Id"], contact);
                    return saved == null ? Results.StatusCode(StatusCodes.Status403Forbidden) : AppRoutes.Json(saved);
                });
            });

            app.MapPost("/Contacts/local/{ownerId:guid}", async (HttpContext ctx, Guid ownerId) =>
            {
                var contacts = await AppRoutes.Body<JArray>(ctx);
                return AppRoutes.WithUser(store, ctx, user =>
                {
                    if ((Guid)user["Id"] != ownerId)
                        return Results.StatusCode(StatusCodes.Status403Forbidden);
                    foreach (JObject contact in contacts)
                    {
                        contact["Id"] = Guid.NewGuid();
                        SaveContact(store, ownerId, contact);
                    }
                    return AppRoutes.Json(contacts);
                });
            });

            // The card of the user with that mentor code (spaces and case ignored), under the owner; the owner's
            // existing card for that user when there is one.
            app.MapPost("/Contacts/MentorCode", async (HttpContext ctx) =>
            {
                var dto = await AppRoutes.Body<JObject>(ctx);
                return AppRoutes.WithUser(store, ctx, user =>
                {
                    var ownerId = (Guid)user["Id"];
                    var code = Code(dto["MentorCode"]);
                    var person = code == "" ? null : store["users"].FirstOrDefault(u => Code(u["MentorCode"]) == code);
                    if (person == null)
                        return Results.NotFound();
                    var existing = Owned(store, "contacts", ownerId).FirstOrDefault(c => (Guid?)c["UserId"] == (Guid)person["Id"]);
                    return AppRoutes.Json(existing ?? SaveContact(store, ownerId, Card(person)));
                });
            });

            // A hidden contact leaves the owner's list for good: it moves to hiddenContacts.
            app.MapPost("/Contacts/Hide/{contactId:guid}", (HttpContext ctx, Guid contactId) => AppRoutes.WithUser(store, ctx, user =>
            {
                var contact = Owned(store, "contacts", (Guid)user["Id"]).FirstOrDefault(c => (Guid)c["Id"] == contactId);
                if (contact == null)
                    return Results.NotFound();
                store["contacts"].Remove(contact);
                store["hiddenContacts"].Add(contact);
                return AppRoutes.Json(contact);
            }));

            app.MapGet("/Contacts/Group", (HttpContext ctx) => AppRoutes.WithUser(store, ctx, user =>
            {
                var since = Store.ParseDate(ctx.Request.Query["dateTime"]);
                return AppRoutes.Json(store.ChangedSince(Owned(store, "contactGroups", (Guid)user["Id"]), since));
            }));

            app.MapPost("/Contacts/Group", async (HttpContext ctx) =>
            {
                var group = await AppRoutes.Body<JObject>(ctx);
                return AppRoutes.WithUser(store, ctx, user =>
                {
                    var old = store.Find("contactGroups", (Guid?)group["Id"] ?? Guid.Empty);
                    if (old != null && (Guid?)old["OwnerId"] != (Guid)user["Id"])
                        return Results.StatusCode(StatusCodes.Status403Forbidden);
                    group["OwnerId"] = user["Id"];
                    return AppRoutes.Json(store.Save("contactGroups", group));
                });
            });

            app.MapDelete("/Contacts/Group/{groupId:guid}", (HttpContext ctx, Guid groupId) => AppRoutes.WithUser(store, ctx, user =>
                store["contactGroups"].RemoveAll(g => (Guid)g["Id"] == groupId && (Guid?)g["OwnerId"] == (Guid)user["Id"]) == 0
                    ? Results.NotFound() : Results.Ok()));

            // Each "streams" part is one picture; the answer lists their addresses in part order.
            app.MapPost("/image/contact", async (HttpContext ctx) =>
            {
                var files = (await ctx.Request.ReadFormAsync()).Files.GetFiles("streams");
                var pictures = files.Select(f =>
                {
                    using var data = new MemoryStream();
                    f.CopyTo(data);
                    return data.ToArray();
                }).ToList();
                return AppRoutes.WithUser(store, ctx, _ => AppRoutes.Json(pictures.Select(p =>
                    $"{ctx.Request.Scheme}://{ctx.Request.Host}/images/{store.Save("images", new JObject { ["ContentType"] = "image/jpeg", ["Data"] = p })["Id"]}")));
            });
        }

        static System.Collections.Generic.IEnumerable<JObject> Owned(Store store, string collection, Guid ownerId) =>
            store[collection].Where(r => (Guid?)r["OwnerId"] == ownerId);

        /// <summary>
        /// Stores the contact under the owner (a new one gets its Id and DateCreated); null when its Id is another owner's.
        /// </summary>
        internal static JObject SaveContact(Store store, Guid ownerId, JObject contact)
        {
            var old = store.Find("contacts", (Guid?)contact["Id"] ?? Guid.Empty);
            if (old != null && (Guid?)old["OwnerId"] != ownerId)
                return null;
            contact["OwnerId"] = ownerId;
            contact["DateCreated"] = old?["DateCreated"] ?? DateTimeOffset.UtcNow;
            return store.Save("contacts", contact);
        }

        static string Code(JToken code) => ((string)code ?? "").Replace(" ", "").ToLowerInvariant();

        /// <summary>
        /// A user's card as their contacts see it: their own details, not editable by the owner.
        /// </summary>
        internal static JObject Card(JObject person) => new JObject
        {
            ["UserId"] = person["Id"],
            ["FirstName"] = person["FirstName"],
            ["LastName"] = person["LastName"],
            ["PictureUri"] = person["PictureUri"],
            ["AboutMe"] = person["MentorAboutMe"],
            ["UserInterests"] = person["UserInterests"] ?? new JArray(),
            ["PhoneNumbers"] = new JArray(new[] { (string)person["CustomerPhoneNumber"] }.Where(n => !string.IsNullOrEmpty(n))
                .Select(n => new JObject { ["Number"] = n, ["Type"] = "Mobile", ["Primary"] = true, ["Editable"] = false })),
            ["EmailAddresses"] = new JArray(new[] { (string)person["CustomerEmail"] }.Where(n => !string.IsNullOrEmpty(n))
                .Select(n => new JObject { ["Email"] = n, ["Primary"] = true, ["Editable"] = false })),
        };
    }
}
