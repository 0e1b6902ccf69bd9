// Part of the server stand-in: the account routes (profile, password, mentor code, interests, sharing message, mentors,
// referral credits, profile pictures).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json.Linq;

namespace SolsaNo.Server
{
    public static class AccountRoutes
    {
        /// <summary>
        /// What a user may change of their own record; flags, code and mentor stay the server's.
        /// </summary>
        static readonly string[] Editable = { "FirstName", "LastName", "PictureUri", "CustomerEmail", "CustomerPhoneNumber",
            "SubscribeToMailingList", "Address1", "Address2", "City", "State", "Zip", "Country", "MentorAboutMe" };

        public static void Map(WebApplication app, Store store, Broker broker)
        {
            app.MapPut("/users", async (HttpContext ctx) =>
            {
                var changes = await AppRoutes.Body<JObject>(ctx);
                return AppRoutes.WithUser(store, ctx, user =>
                {
                    foreach (var name in Editable.Where(changes.ContainsKey))
                        user[name] = changes[name];
                    SaveUser(store, user);
                    return AppRoutes.Json(AppRoutes.Public(user));
                });
            });

            app.MapPut("/users/ChangePassword", async (HttpContext ctx) =>
            {
                var dto = await AppRoutes.Body<JObject>(ctx);
                return AppRoutes.WithUser(store, ctx, user =>
                {
                    if ((Guid?)dto["UserId"] != (Guid)user["Id"])
                        return Results.StatusCode(403);
                    if ((string)dto["CurrentPassword"] != (string)user["Password"])
                        return Results.Text("The current password is wrong.", statusCode: 400);
                    if (string.IsNullOrEmpty((string)dto["NewPassword"]))
                        return Results.Text("A new password is required.", statusCode: 400);
                    user["Password"] = dto["NewPassword"];
                    store.Save("users", user);
                    return Results.Ok();
                });
            });

            // A code needs a mentor subscription, three characters at least, and no other user holding it.
            app.MapPut("/users/MentorCode", async (HttpContext ctx) =>
            {
                var dto = await AppRoutes.Body<JObject>(ctx);
                return AppRoutes.WithUser(store, ctx, user =>
                {
                    var code = ((string)dto["MentorCode"] ?? "").Trim();
                    if ((Guid?)dto["UserId"] != (Guid)user["Id"])
                        return Results.StatusCode(403);
                    if ((bool?)user["IsSubscribed"] != true)
                        return Results.Text("A mentor code requires a mentor subscription.", statusCode: 403);
                    if (code.Length < 3)
                        return Results.Text("A mentor code has at least 3 characters.", statusCode: 400);
                    if (store["users"].Any(u => u != user && Code(u["MentorCode"]) == Code(code)))
                        return Results.Text("That mentor code is taken.", statusCode: 409);
                    user["MentorCode"] = code;
                    SaveUser(store, user);
                    return AppRoutes.Json(AppRoutes.Public(user));
                });
            });

            // The ids are top-level uses; the user's interests become their names.
            app.MapPost("/users/{userId:guid}/interests/usecategories", async (HttpContext ctx, Guid userId) =>
            {
                var ids = await AppRoutes.Body<List<Guid>>(ctx);
                return AppRoutes.WithUser(store, ctx, user =>
                {
                    if ((Guid)user["Id"] != userId)
                        return Results.StatusCode(403);
                    user["UserInterests"] = new JArray(store["topLevelUseCategories"].Where(c => ids.Contains((Guid)c["Id"]))
                        .Select(c => new JObject { ["UseCategoryName"] = c["Name"] }));
                    store.Save("users", user);
                    return AppRoutes.Json(user["UserInterests"]);
                });
            });

            app.MapPost("/Users/Preference/ShareMessage", async (HttpContext ctx) =>
            {
                var dto = await AppRoutes.Body<JObject>(ctx);
                return AppRoutes.WithUser(store, ctx, user =>
                {
                    user["UserPreference"] = new JObject { ["ShareMessage"] = dto["ShareMessage"] };
                    store.Save("users", user);
                    return AppRoutes.Json(user["UserPreference"]);
                });
            });

            app.MapGet("/mentors/code/{code}", (HttpContext ctx, string code) => AppRoutes.WithUser(store, ctx, _ =>
            {
                var mentor = MentorByCode(store, code);
                return mentor == null ? Results.NotFound() : AppRoutes.Json(mentor);
            }));

            app.MapGet("/mentors/{mentorId:guid}", (HttpContext ctx, Guid mentorId) => AppRoutes.WithUser(store, ctx, _ =>
            {
                var mentor = store.Find("mentors", mentorId);
                return mentor == null ? Results.NotFound() : AppRoutes.Json(mentor);
            }));

            // The user's mentor becomes the one with that code, while the mentor's subscription runs (through its
            // expiry day); each goes into the other's contacts.
            app.MapPost("/mentors/connect", async (HttpContext ctx) =>
            {
                var dto = await AppRoutes.Body<JObject>(ctx);
                return AppRoutes.WithUser(store, ctx, user =>
                {
                    var mentor = MentorByCode(store, (string)dto["MentorCode"]);
                    if ((Guid?)dto["UserId"] != (Guid)user["Id"])
                        return Results.StatusCode(403);
                    if (mentor == null)
                        return Results.NotFound();
                    if ((Guid)mentor["Id"] == (Guid)user["Id"])
                        return Results.Text("A user cannot be their own mentor.", statusCode: 400);
                    if (((DateTimeOffset?)mentor["MentorSubscriptionExpirationDate"] ?? DateTimeOffset.MinValue).Date.AddDays(1) < DateTime.Now)
                        return Results.Text("The mentor's subscription has expired.", statusCode: 400);
                    user["MyMentorId"] = mentor["Id"];
                    user["IsConnectedToMentor"] = true;
                    store.Save("users", user);
                    var mentorUser = store.Find("users", (Guid)mentor["Id"]);
                    if (mentorUser != null)
                    {
                        AddContact(store, mentorUser, user);
                        AddContact(store, user, mentorUser);
                    }
                    return AppRoutes.Json(AppRoutes.Public(user));
                });
            });

            // The link a mentor shares: it carries their code as "m".
            app.MapGet("/mentors/ConnectLink/{userId:guid}", (HttpContext ctx, Guid userId) => AppRoutes.WithUser(store, ctx, _ =>
            {
                var code = (string)store.Find("users", userId)?["MentorCode"];
                return string.IsNullOrEmpty(code) ? Results.NotFound() : Results.Text($"https://link.solsano.example/connect?m={Uri.EscapeDataString(code)}");
            }));

            // Two credits to start and one for each user who connected through the mentor and became a mentor;
            // every five credits make six free months. Share credits count everyone who connected.
            app.MapGet("/ReferralCredits", (HttpContext ctx, Guid userId) => AppRoutes.WithUser(store, ctx, _ =>
            {
                var referred = store["users"].Where(u => (Guid?)u["MyMentorId"] == userId).ToList();
                var credits = 2 + referred.Count(u => (bool?)u["IsMentor"] == true);
                return AppRoutes.Json(new { CreditsCount = credits % 5, FreeMonths = credits / 5 * 6, ShareCreditCount = referred.Count });
            }));

            // A profile picture, served back at the address answered.
            app.MapPost("/image", async (HttpContext ctx) =>
            {
                var file = (await ctx.Request.ReadFormAsync()).Files.FirstOrDefault();
                if (file == null)
                    return Results.BadRequest("a picture part is required");
                using var data = new MemoryStream();
                await file.CopyToAsync(data);
                return AppRoutes.WithUser(store, ctx, _ => AppRoutes.Json(
                    $"{ctx.Request.Scheme}://{ctx.Request.Host}/images/{store.Save("images", new JObject { ["ContentType"] = "image/jpeg", ["Data"] = data.ToArray() })["Id"]}"));
            });
        }

        static string Code(JToken code) => ((string)code ?? "").Replace(" ", "").ToLowerInvariant();

        static JObject MentorByCode(Store store, string code) =>
            Code(code) == "" ? null : store["mentors"].FirstOrDefault(m => Code(m["MentorCode"]) == Code(code));

        /// <summary>
        /// Saves the user and keeps their mentor record, when they have one, showing the same person.
        /// </summary>
        static void SaveUser(Store store, JObject user)
        {
            store.Save("users", user);
            var mentor = store.Find("mentors", (Guid)user["Id"]);
            if (mentor == null)
                return;
            foreach (var name in new[] { "FirstName", "LastName", "PictureUri", "MentorAboutMe", "MentorCode" })
                mentor[name] = user[name];
            mentor["MentorName"] = $"{user["FirstName"]} {user["LastName"]}".Trim();
            mentor["MentorEmail"] = user["CustomerEmail"];
            mentor["MentorPhoneNumber"] = user["CustomerPhoneNumber"];
            store.Save("mentors", mentor);
        }

        static void AddContact(Store store, JObject owner, JObject person)
        {
            var ownerId = (Guid)owner["Id"];
            if (!store["contacts"].Any(c => (Guid?)c["OwnerId"] == ownerId && (Guid?)c["UserId"] == (Guid)person["Id"]))
                ContactRoutes.SaveContact(store, ownerId, ContactRoutes.Card(person));
        }
    }
}
