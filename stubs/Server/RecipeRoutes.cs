// Part of the server stand-in: the recipe routes (ITochiApi): lists, detail, save, delete, votes, favourites,
// testimonials and their likes and approval, reports, hiding, featured recipes and view instructions.
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json.Linq;

namespace SolsaNo.Server
{
    public static class RecipeRoutes
    {
        public static void Map(WebApplication app, Store store, Broker broker)
        {
            // Newest first, only recipes that are approved and neither hidden nor deleted; filter = title contains.
            app.MapGet("/recipes", (HttpContext ctx, int skip, int take, string filter) =>
            {
                lock (store.Lock)
                    return Page(store["recipes"].Where(r => string.IsNullOrEmpty(filter) || ((string)r["Title"] ?? "").Contains(filter, StringComparison.OrdinalIgnoreCase)), skip, take);
            });

            app.MapGet("/recipes/use/{useCategoryId:guid}", (Guid useCategoryId, int skip, int take) =>
            {
                lock (store.Lock)
                    return Page(store["recipes"].Where(r => (r["UseCategoryIds"] as JArray)?.Any(id => (Guid)id == useCategoryId) == true), skip, take);
            });

            app.MapGet("/recipes/featured", () =>
            {
                lock (store.Lock)
                    return AppRoutes.Json(store["featuredRecipes"].Where(r => (bool?)r["IsDeleted"] != true).ToList());
            });

            app.MapGet("/recipes/{recipeId:guid}", (Guid recipeId) =>
            {
                lock (store.Lock)
                {
                    var recipe = store.Find("recipes", recipeId);
                    return recipe == null || (bool?)recipe["IsDeleted"] == true ? Results.NotFound() : AppRoutes.Json(Full(store, recipe));
                }
            });

            // A new recipe (no or unknown Id) belongs to the caller and waits for approval; an update is the author's only.
            app.MapPost("/recipes", async (HttpContext ctx) =>
            {
                var body = await AppRoutes.Body<JObject>(ctx);
                return AppRoutes.WithUser(store, ctx, user =>
                {
                    if (string.IsNullOrWhiteSpace((string)body["Title"]))
                        return Results.BadRequest("Title is required");
                    var recipe = body["Id"] == null ? null : store.Find("recipes", (Guid)body["Id"]);
                    if (recipe == null)
                        recipe = new JObject { ["Id"] = Guid.NewGuid(), ["AuthorId"] = user["Id"], ["DateCreated"] = DateTimeOffset.UtcNow, ["Rating"] = 0, ["ApprovalStatus"] = 0 };
                    else if ((Guid)recipe["AuthorId"] != (Guid)user["Id"])
                        return Results.StatusCode(403);
                    foreach (var field in new[] { "Title", "Source", "Instructions", "AuthorTestimonial", "RecipeIngredients", "UseCategoryIds" })
                        recipe[field] = body[field];
                    return AppRoutes.Json(Full(store, store.Save("recipes", recipe)));
                });
            });

            app.MapDelete("/recipes/{id:guid}", (HttpContext ctx, Guid id) => AppRoutes.WithUser(store, ctx, user =>
            {
                var recipe = store.Find("recipes", id);
                if (recipe == null)
                    return Results.NotFound();
                if ((Guid)recipe["AuthorId"] != (Guid)user["Id"])
                    return Results.StatusCode(403);
                recipe["IsDeleted"] = true;
                recipe["DeletedTime"] = DateTimeOffset.UtcNow;
                store.Save("recipes", recipe);
                return Results.Ok();
            }));

            app.MapPost("/recipes/report/{recipeId:guid}", async (HttpContext ctx, Guid recipeId) =>
            {
                var body = await AppRoutes.Body<JObject>(ctx);
                return AppRoutes.WithUser(store, ctx, user =>
                {
                    if (store.Find("recipes", recipeId) == null)
                        return Results.NotFound();
                    store.Save("recipeReports", new JObject { ["RecipeId"] = recipeId, ["UserId"] = user["Id"], ["Message"] = body?["Message"], ["DateCreated"] = DateTimeOffset.UtcNow });
                    return Results.Ok();
                });
            });

            app.MapPut("/recipes/hide/{recipeId:guid}", (HttpContext ctx, Guid recipeId) => AppRoutes.WithUser(store, ctx, user =>
            {
                var recipe = store.Find("recipes", recipeId);
                if (recipe == null)
                    return Results.NotFound();
                if ((bool?)user["IsAdmin"] != true)
                    return Results.StatusCode(403);
                recipe["Hidden"] = true;
                store.Save("recipes", recipe);
                return Results.Ok();
            }));

            // One vote per user and recipe (1, 0 or -1); the recipe's Rating follows the change.
            app.MapPost("/recipes/vote", async (HttpContext ctx) =>
            {
                var body = await AppRoutes.Body<JObject>(ctx);
                return AppRoutes.WithUser(store, ctx, user =>
                {
                    var recipeId = (Guid)body["RecipeId"];
                    var recipe = store.Find("recipes", recipeId);
                    if (recipe == null)
                        return Results.NotFound();
                    var votes = UserList(user, "RecipeVotes");
                    var old = votes.Children<JObject>().FirstOrDefault(v => (Guid)v["RecipeId"] == recipeId);
                    var vote = (int)body["Vote"];
                    recipe["Rating"] = ((int?)recipe["Rating"] ?? 0) + vote - ((int?)old?["Vote"] ?? 0);
                    old?.Remove();
                    if (vote != 0)
                        votes.Add(new JObject { ["RecipeId"] = recipeId, ["Vote"] = vote });
                    store.Save("recipes", recipe);
                    store.Save("users", user);
                    return AppRoutes.Json(Full(store, recipe));
                });
            });

            app.MapPost("/users/FavoriteRecipe", async (HttpContext ctx) =>
            {
                var body = await AppRoutes.Body<JObject>(ctx);
                return AppRoutes.WithUser(store, ctx, user =>
                {
                    var favorites = UserList(user, "FavoriteRecipeIds");
                    favorites.Where(f => (Guid)f == (Guid)body["RecipeId"]).ToList().ForEach(f => f.Remove());
                    if ((bool)body["IsFavorite"])
                        favorites.Add(body["RecipeId"]);
                    store.Save("users", user);
                    return AppRoutes.Json(AppRoutes.Public(user));
                });
            });

            // A user's testimonial on a recipe is replaced by a new one, which waits for approval again.
            app.MapPost("/recipes/testimonials", async (HttpContext ctx) =>
            {
                var body = await AppRoutes.Body<JObject>(ctx);
                return AppRoutes.WithUser(store, ctx, user =>
                {
                    var recipeId = (Guid)body["RecipeId"];
                    if (store.Find("recipes", recipeId) == null)
                        return Results.NotFound();
                    var testimonial = TestimonialOf(store, recipeId, (Guid)user["Id"])
                        ?? new JObject { ["RecipeId"] = recipeId, ["AuthorId"] = user["Id"], ["Rating"] = 0 };
                    testimonial["Testimonial"] = body["Testimonial"];
                    testimonial["AuthorName"] = $"{user["FirstName"]} {user["LastName"]}".Trim();
                    testimonial["DateCreated"] = DateTimeOffset.UtcNow;
                    testimonial["ApprovalStatus"] = 0;
                    store.Save("recipeTestimonials", testimonial);
                    return Results.Ok();
                });
            });

            app.MapGet("/recipes/{recipeId:guid}/testimonials/{userId:guid}", (Guid recipeId, Guid userId) =>
            {
                lock (store.Lock)
                {
                    var testimonial = TestimonialOf(store, recipeId, userId);
                    return testimonial == null ? Results.NotFound() : AppRoutes.Json(testimonial);
                }
            });

            app.MapGet("/recipes/testimonials/unapproved", (HttpContext ctx) => AppRoutes.WithUser(store, ctx, user =>
                (bool?)user["IsAdmin"] != true ? Results.StatusCode(403)
                    : AppRoutes.Json(store["recipeTestimonials"].Where(t => (int?)t["ApprovalStatus"] == 0).ToList())));

            app.MapPost("/recipes/testimonials/ApprovalStatus", async (HttpContext ctx) =>
            {
                var body = await AppRoutes.Body<JObject>(ctx);
                return AppRoutes.WithUser(store, ctx, user =>
                {
                    var testimonial = store.Find("recipeTestimonials", (Guid)body["Id"]);
                    if (testimonial == null)
                        return Results.NotFound();
                    if ((bool?)user["IsAdmin"] != true)
                        return Results.StatusCode(403);
                    testimonial["ApprovalStatus"] = body["Status"];
                    store.Save("recipeTestimonials", testimonial);
                    return Results.Ok();
                });
            });

            // Likes a testimonial, or takes the like back: the new like, or null.
            app.MapPost("/recipes/testimonials/toggleVote", (HttpContext ctx, Guid id, Guid recipeTestimonialId) => AppRoutes.WithUser(store, ctx, user =>
            {
                var testimonial = store.Find("recipeTestimonials", recipeTestimonialId);
                if (testimonial == null || (Guid)user["Id"] != id)
                    return Results.NotFound();
                var ratings = UserList(user, "RecipeTestimonialRatings");
                var old = ratings.Children<JObject>().FirstOrDefault(r => (Guid)r["RecipeTestimonialId"] == recipeTestimonialId);
                JObject rating = null;
                if (old != null)
                    old.Remove();
                else
                    ratings.Add(rating = new JObject { ["Id"] = Guid.NewGuid(), ["UserId"] = id, ["RecipeTestimonialId"] = recipeTestimonialId });
                testimonial["Rating"] = ((int?)testimonial["Rating"] ?? 0) + (old != null ? -1 : 1);
                store.Save("recipeTestimonials", testimonial);
                store.Save("users", user);
                return AppRoutes.Json(rating);
            }));

            app.MapGet("/ViewInstructions/newrecords", (string platform, string dateTime) =>
            {
                var since = Store.ParseDate(dateTime);
                var number = int.TryParse(platform, out var n) ? n : platform == "iOS" ? 0 : 1;
                lock (store.Lock)
                    return AppRoutes.Json(store.ChangedSince(store["viewInstructions"].Where(v => v["Platform"] == null || (int)v["Platform"] == number), since).ToList());
            });
        }

        static IResult Page(IEnumerable<JObject> recipes, int skip, int take) =>
            AppRoutes.Json(recipes.Where(r => (bool?)r["Hidden"] != true && (bool?)r["IsDeleted"] != true && (int?)r["ApprovalStatus"] == 1)
                .OrderByDescending(r => (DateTimeOffset?)r["DateCreated"] ?? DateTimeOffset.MinValue).Skip(skip).Take(take).ToList());

        /// <summary>
        /// The recipe with its approved testimonials, most liked first.
        /// </summary>
        static JObject Full(Store store, JObject recipe)
        {
            var copy = (JObject)recipe.DeepClone();
            copy["Testimonials"] = new JArray(store["recipeTestimonials"]
                .Where(t => (Guid)t["RecipeId"] == (Guid)recipe["Id"] && (int?)t["ApprovalStatus"] == 1)
                .OrderByDescending(t => (int?)t["Rating"] ?? 0));
            return copy;
        }

        static JObject TestimonialOf(Store store, Guid recipeId, Guid userId) =>
            store["recipeTestimonials"].FirstOrDefault(t => (Guid)t["RecipeId"] == recipeId && (Guid)t["AuthorId"] == userId);

        static JArray UserList(JObject user, string name)
        {
            if (!(user[name] is JArray list))
                user[name] = list = new JArray();
            return list;
        }
    }
}
