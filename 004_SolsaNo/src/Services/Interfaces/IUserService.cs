/*
 * Declares the current-user contract. Getting, setting and updating the current user are
 * synchronous. Login, signup, password change and reset, user lookup and save, mentor code,
 * category preferences, refresh and share message are asynchronous.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SolsaNo.Models;
using TochiCoreApi.Dtos;

namespace SolsaNo.Services.Interfaces
{
    public interface IUserService
    {
        User GetCurrentUser();
        Guid GetCurrentUserId();
        void SetCurrentUser(User user);
        void UpdateCurrentUser(User user);

        Task<User> LoginAsync(string email, string password);
        /// <summary>
        /// The mentor code and newsletter choice are supplied at signup together with the account
        /// details.
        /// </summary>
        Task<User> SignupAsync(string email, string password, string firstName, string lastName, string phoneNumber, string mentorCode, bool newsLetter);
        Task<User> SaveCurrentUserAsync(User user);
        Task ChangePasswordAsync(string currentPassword, string newPassword);
        /// <summary>
        /// The outcome comes back as a bool rather than a thrown result.
        /// </summary>
        Task<bool> ResetPasswordAsync(string text);
        Task<User> GetUserAsync(Guid userId);
        Task<User> UpdateMentorCodeAsync(Guid userId, string text);

        Task UserLoggedIn(Guid userId);

        /// <summary>
        /// Sends a list of Guids for the user and returns the resulting interest DTOs.
        /// </summary>
        Task<List<UserInterestDto>> SaveUseCategoriesPreference(Guid userId, List<Guid> useCategorynames);

        Task<User> RefreshCurrentUser();

        Task<UserPreferenceDto> UpdateShareMessage(string shareMessage);
    }
}
