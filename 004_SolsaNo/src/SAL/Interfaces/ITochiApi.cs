/*
 * Refit contract for the app's REST backend, covering contacts and groups, mentors, oils, recipes
 * and testimonials, use categories, users, picture uploads and bulk downloads. Refit builds the
 * implementation at runtime. Placeholders in braces are filled from parameters of the same name,
 * and the remaining simple parameters become query-string values. By default a non-success status
 * surfaces as an ApiException. Each /newrecords route takes a DateTimeOffset as a query value.
 */
using TochiCoreApi.Dtos;
using Refit;
using System.Collections.Generic;
using System.Threading.Tasks;
using SolsaNo.Models;
using System;
using System.IO;
using SolsaNo.DTO;
using TochiCoreApi.Dtos.Dtos;

namespace SolsaNo.SAL.Interfaces
{
    public interface ITochiApi
    {
        [Get("/ServerTime")]
        Task<DateTimeOffset> GetServerTime();

        /// <summary>
        /// Sends userId and the nullable lastSync as query values on this GET.
        /// </summary>
        [Get("/OilApp/raw")]
        Task<RawOilDto> GetRawOilsData(Guid userId, DateTimeOffset? lastSync = null);

        /// <summary>
        /// Sends ownerId and dateTime as query values; the items returned are app Contact models,
        /// not DTOs.
        /// </summary>
        [Get("/Contacts/newrecords")]
        Task<List<Contact>> GetContacts(Guid ownerId, DateTimeOffset dateTime);

        [Post("/Contacts")]
        Task<Contact> SaveContact(Contact contact);

        /// <summary>
        /// ownerId fills the route, while [Body] serializes the whole contact collection as the
        /// request body.
        /// </summary>
        [Post("/Contacts/local/{ownerId}")]
        Task<IEnumerable<Contact>> SaveLocalContacts(Guid ownerId, [Body] IEnumerable<Contact> contacts);

        [Post("/Contacts/MentorCode")]
        Task<Contact> ConnectWithMentorCode(ContactFromMentorCodeDto dto);

        /// <summary>
        /// Uses the same id type as GetContactByContactId, but here contactId travels as a query
        /// value on /Contacts rather than in the path.
        /// </summary>
        [Get("/Contacts")]
        Task<Contact> GetContact(Guid contactId);

        [Get("/Contacts/{contactId}")]
        Task<Contact> GetContactByContactId(Guid contactId);

        [Post("/Contacts/Hide/{contactId}")]
        Task<Contact> HideContact(Guid contactId);

        [Get("/Contacts/Group")]
        Task<IEnumerable<ContactGroup>> GetContactGroups(DateTimeOffset dateTime);

        [Post("/Contacts/Group")]
        Task<ContactGroup> CreateOrUpdateContactGroup(ContactGroup group);

        [Delete("/Contacts/Group/{groupId}")]
        Task DeleteContactGroup(Guid groupId);

        /// <summary>
        /// The mentor code string is placed in the path, so Refit URL-escapes it.
        /// </summary>
        [Get("/mentors/code/{mentorCode}")]
        Task<Mentor> GetMentorByCode(string mentorCode);

        [Post("/mentors/connect")]
        Task<User> ConnectToMentor(ConnectToMentorDto dto);

        [Get("/mentors/{mentorId}")]
        Task<Mentor> GetMentorById(Guid mentorId);

        /// <summary>
        /// Declared as Task&lt;string&gt;, so the response content comes back as a raw string.
        /// </summary>
        [Get("/mentors/ConnectLink/{userId}")]
        Task<string> GetMentorConnectLink(Guid userId);

        [Get("/oils")]
        Task<List<Oil>> GetAllOilsAsync();

        [Get("/oils/newrecords")]
        Task<List<Oil>> GetUpdatedOilsAsync(DateTimeOffset dateTime);

        [Get("/recipes/{recipeId}")]
        Task<Recipe> GetRecipeAsync(Guid recipeId);

        /// <summary>
        /// Shares the /recipes path with GetRecipesBySearchParameterAsync, and only the query
        /// values differ: skip, take and an optional filter here, a Guid search there.
        /// </summary>
        [Get("/recipes")]
        Task<List<Recipe>> GetAllRecipesAsync(int skip, int take, string filter = null);

        /// <summary>
        /// useCategoryId goes in the path, and skip and take go in the query.
        /// </summary>
        [Get("/recipes/use/{useCategoryId}")]
        Task<List<Recipe>> GetRecipesByUseCategoryAsync(Guid useCategoryId, int skip, int take);

        [Get("/recipes/author/{authorId}")]
        Task<List<Recipe>> GetRecipesByAuthorId(Guid authorId);

        [Get("/recipes/author/{authorId}/newrecords")]
        Task<List<Recipe>> GetRecipesByAuthorIdUpdates(Guid authorId, DateTimeOffset dateTime);

        [Get("/recipes")]
        Task<List<Recipe>> GetRecipesBySearchParameterAsync(Guid search);

        [Get("/recipes/favorites/{userId}")]
        Task<List<Recipe>> GetFavoriteRecipes(Guid userId);

        [Get("/recipes/favorites/{userId}/newrecords")]
        Task<List<Recipe>> GetFavoriteRecipesUpdates(Guid userId, DateTimeOffset dateTime);

        [Post("/recipes/vote")]
        Task<Recipe> VoteOnRecipe(RateRecipeDTO rating);

        [Post("/recipes")]
        Task<Recipe> SaveRecipe(RecipeDto recipe);

        /// <summary>
        /// Deletes by the id in the path; nothing is read from the response.
        /// </summary>
        [Delete("/recipes/{id}")]
        Task DeleteRecipe(Guid id);

        [Get("/recipes/featured")]
        Task<List<Recipe>> GetFeaturedRecipes();

        [Post("/recipes/testimonials")]
        Task SubmitTestimonial(RecipeTestimonial testimonial);

        [Get("/recipes/{recipeId}/testimonials/{userId}")]
        Task<RecipeTestimonial> GetRecipeTestimonialForUser(Guid recipeId, Guid userId);

        [Get("/recipes/testimonials/unapproved")]
        Task<List<RecipeTestimonial>> GetUnapprovedTestimonials();

        [Post("/recipes/testimonials/ApprovalStatus")]
        Task SetTestimonialApprovalStatus(SetRecipeApprovalStatusDto dto);

        /// <summary>
        /// A POST with no body: both Guids travel as query values.
        /// </summary>
        [Post("/recipes/testimonials/toggleVote")]
        Task<RecipeTestimonialRating> ToggleRecipeTestimonialRating(Guid id, Guid recipeTestimonialId);

        [Post("/users/FavoriteRecipe")]
        Task<User> FavoriteRecipe(FavoriteRecipeDto dto);

        [Post("/recipes/report/{recipeId}")]
        Task ReportRecipe(Guid recipeId, ReportRecipeDto dto);

        [Put("/recipes/hide/{recipeId}")]
        Task HideRecipe(Guid recipeId);

        [Get("/ReferralCredits")]
        Task<ReferralCreditsCountDto> GetReferralCredits(Guid userId);

        [Get("/usecategories")]
        Task<List<UseCategory>> GetAllUseCategoriesAsync();

        /// <summary>
        /// Returns TopLevelUseCategoryDtoWithId items rather than UseCategory models, unlike the
        /// other use-category routes.
        /// </summary>
        [Get("/usecategories/toplevel/newrecords")]
        Task<List<TopLevelUseCategoryDtoWithId>> GetTopLevelUseCategoriesAsync(DateTimeOffset dateTime);

        /// <summary>
        /// [Body] sends the suggestion DTO as serialized request content.
        /// </summary>
        [Post("/usecategories/suggest")]
        Task SuggestUseCategory([Body] SuggestUseCategoryRequestDto use);

        [Get("/usecategories/featured")]
        Task<List<UseCategory>> GetFeaturedUseCategoriesAsync();

        [Get("/usecategories/newrecords")]
        Task<List<UseCategory>> GetUpdatedUseCategoriesAsync(DateTimeOffset dateTime);

        [Post("/users")]
        Task<LoginResponseDTO> SignUp(User user);

        /// <summary>
        /// Sends the LoginDto form URL-encoded, with its properties as form fields rather than
        /// JSON.
        /// </summary>
        [Post("/oauth/token")]
        Task<LoginResponseDTO> Login([Body(BodySerializationMethod.UrlEncoded)]LoginDto dto);

        [Put("/users")]
        Task<User> UpdateUser(User user);

        [Get("/users/{userId}")]
        Task<User> GetUser(Guid userId);

        [Put("/users/ChangePassword")]
        Task ChangePassword(PasswordChangeDto dto);

        /// <summary>
        /// Multipart upload: the stream becomes one part with the file name photo.jpg, and the
        /// Task&lt;string&gt; result is the raw response text.
        /// </summary>
        [Post("/pictures"), Multipart]
        Task<string> UploadPicture([AttachmentName("photo.jpg")]Stream stream);
        
        /// <summary>
        /// A GET with the email as a query value; the bool comes from the deserialized response.
        /// </summary>
        [Get("/users/passwordReset")]
        Task<bool> ResetPassword(string email);

        [Get("/users/me")]
        Task<User> GetMe();

        [Put("/users/MentorCode")]
        Task<User> UpdateMentorCode(UpdateMentorCodeDto dto);

        [Post("/users/UserLoggedIn/{userId}")]
        Task UserLoggedIn(Guid userId);

        [Post("/users/{userId}/interests/usecategories")]
        Task<List<UserInterestDto>> SaveUserUseCategoriesPreference(Guid userId, IEnumerable<Guid> interests);

        [Post("/Users/Preference/ShareMessage")]
        Task<UserPreferenceDto> UpdateShareMessage([Body] UpdateShareMessageRequestDto shareMessage);

        /// <summary>
        /// Sends platform, version and dateTime as query values.
        /// </summary>
        [Get("/ViewInstructions/newrecords")]
        Task<List<ViewInstruction>> GetViewInstructionsAsync(Platform platform, string version, DateTimeOffset dateTime);

        [Get("/Faqs/newrecords")]
        Task<List<FAQ>> GetFAQs(DateTimeOffset dateTime);

        /// <summary>
        /// Same multipart shape as UploadPicture, but the image arrives as a byte array.
        /// </summary>
        [Multipart, Post("/pictures/chat")]
        Task<string> UploadChatImage([AttachmentName("photo.jpg")]byte[] stream);

        /// <summary>
        /// Here platform is an int in the path, unlike the Platform enum that
        /// GetViewInstructionsAsync sends.
        /// </summary>
        [Get("/downloads/appdata/{platform}")]
        Task<AppDataDownloadDto> GetAppData(int platform, DateTimeOffset dateTime);

        [Get("/downloads/userdata")]
        Task<UserDataDownloadDto> GetUserData(DateTimeOffset dateTime);
    }
}
