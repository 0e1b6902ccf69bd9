/*
 * Extends a channel with the viewing user's id and derives display text from the member list,
 * treating every member whose id differs from UserId as the other party. Setters for the last
 * message text, sender and unread count also notify TagLine so bound views refresh the preview
 * line.
 */
using System;
using System.Linq;
using System.Collections.ObjectModel;
using BravoTix.Common.Models;

namespace BravoTix.Client.Dto
{
    public class UserChannelViewModel : Channel
    {
        public Guid UserId { get; set; }
        public ObservableCollection<Message> Messages { get; set; }
        /// <summary>
        /// Joins full names of the other members with ", "; a channel holding only the viewer
        /// yields an empty string.
        /// </summary>
        public string MemberNames { get => string.Join(", ", Members.Where(x => x.UserId != UserId).Select(x => x.User.FirstName + " " + x.User.LastName)); }
        public string TagLine
        {
            get
            {
                var sender = Members.FirstOrDefault(x => x.UserId == LastMessageSenderId)?.User;
                // No member matches the last sender id, so the placeholder is shown instead of a
                // name.
                if (sender == null)
                {
                    return "No messages sent yet";
                }
                return sender.FirstName + ": " + LastMessageText;
            }
        }
        /// <summary>
        /// DisplayUser, Initials and PictureUri use First, so they throw when the channel has no
        /// member besides the viewer.
        /// </summary>
        public User DisplayUser { get => Members.First(x => x.UserId != UserId).User; }
        /// <summary>
        /// Takes the first character of each name, so "Ada" and "Lovelace" give "A L"; an empty
        /// name contributes a null character rather than failing.
        /// </summary>
        public string Initials { get => Members.First(x => x.UserId != UserId).User.FirstName.FirstOrDefault().ToString() + " " + Members.First(x => x.UserId != UserId).User.LastName.FirstOrDefault().ToString(); }

        public string PictureUri { get => Members.First(x => x.UserId != UserId).User.PictureUri; }

        string _lastMessageText;
        public string LastMessageText { get => _lastMessageText;
		    set
		    {
                SetProperty(ref _lastMessageText, value, nameof(LastMessageText));
				OnPropertyChanged(nameof(TagLine));
            }
        }
        DateTimeOffset? _lastMessageDate;
        public DateTimeOffset? LastMessageDate { get => _lastMessageDate;
		    set
		    {
                SetProperty(ref _lastMessageDate, value, nameof(LastMessageDate));
            }
        }
        Guid _lastMessageSenderId;
        public Guid LastMessageSenderId { get => _lastMessageSenderId;
		    set
		    {
                SetProperty(ref _lastMessageSenderId, value, nameof(LastMessageSenderId));
				OnPropertyChanged(nameof(TagLine));
            }
        }
        int _unreadCount;
        public int UnreadCount
        {
            get => _unreadCount;
            set
            {
                SetProperty(ref _unreadCount, value, nameof(UnreadCount));
				OnPropertyChanged(nameof(TagLine));
            }
        }
        bool _hidden;
        public bool Hidden
        {
            get => _hidden;
            set
            {
                SetProperty(ref _hidden, value, nameof(Hidden));
            }

        }
    }
}
