/*
 * Resolves every IMessageHandler registered in the service provider and calls Initialize on each
 * one, in the order returned.
 */
using LanreRix.MessageBus.Handlers;
using Microsoft.Extensions.DependencyInjection;
using System;
using Galbemex.Wfm.LanreRix.Core.ExtensionMethods;

namespace LanreRix.Configurations;

static class MessageHandlers
{
    internal static void Initialize(IServiceProvider serviceResolver)
    {
        serviceResolver.GetServices<IMessageHandler>()
            .ForEach(p =>
            {
                p.Initialize();
            });
    }
}
