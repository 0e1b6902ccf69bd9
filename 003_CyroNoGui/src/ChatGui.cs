using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using BravoTix.Client;
using JalneRo.Dtos;

namespace CyroNo.Gui
{
    /// <summary>
    /// What the host app hands the chat pages; set before the chat tab is built.
    /// </summary>
    public static class ChatGui
    {
        public static ChatGuiSettings Settings { get; set; }
    }

    public class ChatGuiSettings
    {
        public Guid AppId { get; set; }
        public string BravoTixUrl { get; set; }
        public string RealTimeUrl { get; set; }
        public string TochiResourceServer { get; set; }
        public HttpMessageHandler HttpHandler { get; set; }
        public IExceptionReporter ExceptionReporter { get; set; }
        public Func<User> GetUser { get; set; }
        /// <summary>
        /// The people the user may start a conversation with.
        /// </summary>
        public Func<Task<IEnumerable<User>>> GetContacts { get; set; }
        public Func<string> GetPlaceholderHeader { get; set; }
        public Func<string> GetPlaceholderBody { get; set; }
        public Action<int> UpdateUnreadCount { get; set; }
        /// <summary>
        /// (sender page model, page model type, modal, init data); null pushes through FreshMvvm.
        /// </summary>
        public Func<object, Type, bool, object, Task> PushPageModelHandler { get; set; }
    }
}
