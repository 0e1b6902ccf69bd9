/*
 * Declares the channel endpoints for RestLess; the templates put arguments into the query string,
 * except the single-channel fetch, which puts channelId in the path. Marking a channel read or
 * hidden uses GET with every value as a query parameter.
 */
using RestLess;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using BravoTix.Client.Dto;
using BravoTix.Common.Dtos;

namespace BravoTix.Client.Apis
{
    public interface IChannelsApi
    {
        [Get("/api/Channels{?userId}")]
        Task<List<UserChannelViewModel>> GetChannelsAsync(Guid userId);

        [Post("/api/channels")]
        Task<UserChannelViewModel> CreateChannelAsync([Content] CreateChannelDto dto);

        [Get("/api/Channels/MarkRead{?channelId,userId}")]
        Task MarkChannelRead(Guid channelId, Guid userId);

        [Get("/api/Channels/MarkHidden{?channelId,userId,hidden}")]
        Task MarkChannelHidden(Guid channelId, Guid userId, bool hidden);

        [Get("/api/Channels{/channelId}{?userId}")]
        Task<UserChannelViewModel> GetChannelAsync(Guid userId, Guid channelId);
    }
}
