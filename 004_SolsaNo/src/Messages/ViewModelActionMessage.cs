/*
 * Message addressing a view model by its System.Type and carrying the ViewModelAction to apply;
 * both properties stay settable after construction.
 */
using System;

namespace SolsaNo.Messages
{
    public class ViewModelActionMessage : MvxMessage
    {
        public ViewModelActionMessage(object sender, Type viewModel, ViewModelAction action) : base(sender)
        {
            ViewModel = viewModel;
            Action = action;
        }

        public Type ViewModel { get; set; }

        public ViewModelAction Action { get; set; }
    }
}
