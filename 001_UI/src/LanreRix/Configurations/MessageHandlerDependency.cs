/*
 * Registers the three app-wide bus handlers as singletons under IMessageHandler, so each is
 * created once and they are enumerated in this registration order.
 */
using LanreRix.MessageBus.Handlers;
using Microsoft.Extensions.DependencyInjection;

namespace LanreRix.Configurations;

/// <summary>
///     The app-wide message handlers that <see cref="MessageHandlers.Initialize"/> starts.
/// </summary>
public static class MessageHandlerDependency
{
    public static void Register(IServiceCollection container)
    {
        container.AddSingleton<IMessageHandler, ValidationErrorMessageHandler>();
        container.AddSingleton<IMessageHandler, ServiceReachabilityMessageHandler>();
        container.AddSingleton<IMessageHandler, ConnectionAlertMessageHandler>();
    }
}
