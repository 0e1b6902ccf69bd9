// Stand-in for Acr.UserDialogs' UserDialogs and IUserDialogs: the phone stand-in sets Instance to its own dialogs.
using System;
using System.Threading.Tasks;

namespace Acr.UserDialogs
{
    public static class UserDialogs
    {
        static IUserDialogs instance;

        public static IUserDialogs Instance
        {
            get => instance ?? throw new InvalidOperationException("no device: UserDialogs.Instance is not set");
            set => instance = value;
        }
    }

    public interface IUserDialogs
    {
        void Alert(AlertConfig config);
        Task AlertAsync(string message, string title = null);
        void Confirm(ConfirmConfig config);
        Task<bool> ConfirmAsync(string message, string title, string okText, string cancelText);
        Task<PromptResult> PromptAsync(PromptConfig config);
        void ActionSheet(ActionSheetConfig config);
        IDisposable Toast(ToastConfig config);
        void ShowLoading();
        void HideLoading();

        void Alert(string message, string title = null) => Alert(new AlertConfig { Message = message, Title = title });

        Task<PromptResult> PromptAsync(string message, string title = null, string placeholder = null) =>
            PromptAsync(new PromptConfig { Message = message, Title = title, Placeholder = placeholder });
    }
}
