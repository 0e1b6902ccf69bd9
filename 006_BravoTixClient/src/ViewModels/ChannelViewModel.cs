using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using BravoTix.Client.Dto;
using BravoTix.Common.Models;

namespace BravoTix.Client.ViewModels
{
    /// <summary>
    /// An open conversation: its members and its messages, oldest first.
    /// </summary>
    public class ChannelViewModel
    {
        // A date is shown over the first message and over one sent this long after the one before.
        static readonly TimeSpan DateGap = TimeSpan.FromMinutes(15);

        internal ChannelViewModel(UserChannelViewModel row)
        {
            Row = row;
        }

        internal UserChannelViewModel Row { get; }

        public Guid Id => Row.Id;

        public List<ChannelMember> Members => Row.Members;

        public ObservableCollection<MessageViewModel> Messages { get; } = new ObservableCollection<MessageViewModel>();

        internal User FindUser(Guid userId)
        {
            return Members?.FirstOrDefault(x => x.UserId == userId)?.User;
        }

        /// <summary>
        /// Adds one message at the end; a message already there (same id) is not added again.
        /// </summary>
        internal void AddMessage(MessageViewModel message)
        {
            lock (Messages)
            {
                if (Messages.Any(x => x.Id == message.Id))
                {
                    return;
                }

                var previous = Messages.LastOrDefault();
                message.IsDateVisible = previous == null || message.Date - previous.Date >= DateGap;
                Messages.Add(message);
            }
        }
    }
}
