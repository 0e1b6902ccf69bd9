/*
 * Declares message endpoints: fetching a channel's messages with an optional lastMessageId and a
 * take count defaulting to 1000, posting a new message, and a test push request.
 */
using RestLess;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using BravoTix.Common.Dtos;
using BravoTix.Common.Models;

namespace BravoTix.Client.Apis
{
    public interface IMessagesApi
    {
        [Get("/api/messages{?channelId,lastMessageId,take}")]
        Task<List<Message>> GetMessages(Guid channelId, Guid? lastMessageId = null, int take = 1000);

        [Post("/api/messages")]
        Task<Message> SendMessage([Content] SendMessageDto dto);

        [Post("/api/test/push")]
        Task<Guid> RequestPushMessage([Content] Guid id);
    }
}
