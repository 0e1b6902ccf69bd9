/*
 * Handles sign-in, sign-up and profile changes against the API and keeps the results in local
 * settings. Login and sign-up both finish in SignInAsync, which stores the token before fetching
 * the user. Each server copy of the user replaces the stored one, so HasLoggedIn is either set to
 * true at sign-in or carried over by hand. UpdateCurrentUser publishes UserChangedMessage, while
 * RefreshCurrentUser publishes UserRefreshedMessage.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SolsaNo.DTO;
using SolsaNo.Messages;
using SolsaNo.Models;
using SolsaNo.SAL.Interfaces;
using SolsaNo.Services.Interfaces;
using TochiCoreApi.Dtos;

namespace SolsaNo.Services
{
    /// <summary>
    /// The signed-in user: kept in the settings as CurrentUser, with the token the REST clients send.
    /// </summary>
    public class UserService : IUserService
    {
        private readonly ITochiApi tochiApi;
        private readonly ILocalSettings settings;
        private readonly IInsightService insightService;

        public UserService(ITochiApi tochiApi, ILocalSettings settings, IInsightService insightService)
        {
            this.tochiApi = tochiApi;
            this.settings = settings;
            this.insightService = insightService;
        }

        public User GetCurrentUser()
        {
            return settings.CurrentUser;
        }

        public Guid GetCurrentUserId()
        {
            // Guid.Empty when no user is stored; the API calls below send it as it is.
            return settings.CurrentUser?.Id ?? Guid.Empty;
        }

        /// <summary>
        /// Stores silently; callers that need listeners told use UpdateCurrentUser.
        /// </summary>
        public void SetCurrentUser(User user)
        {
            settings.CurrentUser = user;
        }

        public void UpdateCurrentUser(User user)
        {
            SetCurrentUser(user);
            Messenger.Instance.Publish(new UserChangedMessage(this, user));
        }

        public async Task<User> LoginAsync(string email, string password)
        {
            // Errors from the API propagate, and nothing is stored until a token arrives.
            var token = await tochiApi.Login(new LoginDto { Email = email, Password = password });

            return await SignInAsync(token);
        }

        /// <summary>
        /// A mentor code (from a link opened before sign-up) connects the new user to that mentor; the sign-up stands
        /// when the connection fails.
        /// </summary>
        public async Task<User> SignupAsync(string email, string password, string firstName, string lastName, string phoneNumber, string mentorCode, bool newsLetter)
        {
            var token = await tochiApi.SignUp(new User
            {
                LoginEmail = email,
                Password = password,
                FirstName = firstName,
                LastName = lastName,
                CustomerPhoneNumber = phoneNumber,
                SubscribeToMailingList = newsLetter
            });

            var user = await SignInAsync(token);

            if (!string.IsNullOrWhiteSpace(mentorCode))
            {
                try
                {
                    // The returned user replaces the signed-in one, so its HasLoggedIn must be set
                    // again before it is stored.
                    user = await tochiApi.ConnectToMentor(new ConnectToMentorDto { UserId = user.Id.ToString(), MentorCode = mentorCode.Trim() });
                    user.HasLoggedIn = true;
                    SetCurrentUser(user);
                }
                catch (Exception ex)
                {
                    // The user from SignInAsync stays stored and is returned.
                    insightService.ReportError(ex);
                }
            }

            return user;
        }

        async Task<User> SignInAsync(LoginResponseDTO token)
        {
            // Saved before GetMe, so that call already carries the new token.
            settings.AuthToken = token.AuthToken;
            settings.AuthTokenType = token.TokenType;
            // Local device time plus the token's lifetime; for example, ExpiresIn 3600 gives one
            // hour from now.
            settings.AuthTokenExpiration = DateTime.Now.AddSeconds(token.ExpiresIn);

            var user = await tochiApi.GetMe();
            // Reported to the server before storing. If this throws, the token is kept but no user
            // is stored.
            await tochiApi.UserLoggedIn(user.Id);
            user.HasLoggedIn = true;
            SetCurrentUser(user);

            return user;
        }

        public async Task<User> SaveCurrentUserAsync(User user)
        {
            var saved = await tochiApi.UpdateUser(user);
            // The flag comes from the caller's copy, not from the server's reply.
            saved.HasLoggedIn = user.HasLoggedIn;
            UpdateCurrentUser(saved);

            return saved;
        }

        public async Task ChangePasswordAsync(string currentPassword, string newPassword)
        {
            // With no stored user, this sends Guid.Empty as UserId.
            await tochiApi.ChangePassword(new PasswordChangeDto { UserId = GetCurrentUserId(), CurrentPassword = currentPassword, NewPassword = newPassword });
        }

        public async Task<bool> ResetPasswordAsync(string text)
        {
            return await tochiApi.ResetPassword(text);
        }

        public async Task<User> GetUserAsync(Guid userId)
        {
            return await tochiApi.GetUser(userId);
        }

        public async Task<User> UpdateMentorCodeAsync(Guid userId, string text)
        {
            var user = await tochiApi.UpdateMentorCode(new UpdateMentorCodeDto { UserId = userId.ToString(), MentorCode = text });
            // Falls back to false when no user is stored.
            user.HasLoggedIn = GetCurrentUser()?.HasLoggedIn ?? false;
            // The kept share link carries the old code.
            settings.BranchShareLink = null;
            UpdateCurrentUser(user);

            return user;
        }

        public async Task UserLoggedIn(Guid userId)
        {
            await tochiApi.UserLoggedIn(userId);
        }

        public async Task<List<UserInterestDto>> SaveUseCategoriesPreference(Guid userId, List<Guid> useCategorynames)
        {
            return await tochiApi.SaveUserUseCategoriesPreference(userId, useCategorynames);
        }

        public async Task<User> RefreshCurrentUser()
        {
            var user = await tochiApi.GetMe();
            // Same carry-over as above, but this path announces UserRefreshedMessage instead of
            // UserChangedMessage.
            user.HasLoggedIn = GetCurrentUser()?.HasLoggedIn ?? false;
            SetCurrentUser(user);
            Messenger.Instance.Publish(new UserRefreshedMessage(this, user));

            return user;
        }

        public async Task<UserPreferenceDto> UpdateShareMessage(string shareMessage)
        {
            var preference = await tochiApi.UpdateShareMessage(new UpdateShareMessageRequestDto { ShareMessage = shareMessage });

            // Needs a stored user. The preference is written onto it and stored again so the
            // change persists.
            var user = GetCurrentUser();
            user.UserPreference = preference;
            SetCurrentUser(user);

            return preference;
        }
    }
}
