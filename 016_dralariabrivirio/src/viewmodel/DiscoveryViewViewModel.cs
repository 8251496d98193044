/*
 * Builds one device view per discovery service registered in the host and forwards Units from a
 * shared channel to the application context. The constructor opens an async scope, starts the
 * background reader loop, then hands every DeviceControlViewmodel the same channel and token.
 * Dispose cancels the loop, then releases the scope.
 */
namespace dralaria.brivirio.viewmodel;

using System.Collections.Generic;
using System.Linq;
using Avalonia.Collections;
using ITV.Misc;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Localization;
using ReactiveUI;
using SharpUtils;
using System.Reactive.Linq;
using primitives.service.interfaces;
using System.Threading;
using System.Threading.Channels;
using System.Threading.Tasks;
using primitives.dto.meta;
using Avalonia.Controls.Chrome;
using Avalonia.Controls;
using Avalonia.Layout;
using Avalonia.Controls.Primitives;
using FluentValidation.Results;
using System.CodeDom.Compiler;
using Avalonia.Markup.Xaml;
using Avalonia.Controls.ApplicationLifetimes;
using dralaria.brivirio.app;
using dralaria.brivirio.app.view;
using System;

public class DiscoveryViewViewModel : ReactiveObject, IDisposable
{
    private IHost _host;
    /// <summary>
    /// Owns every service resolved here, including the discovery list and the sending context, and
    /// lives until Dispose.
    /// </summary>
    private AsyncServiceScope _assyncScope;
    public AvaloniaList<DeviceView> Items { get { return _items; } }
    private AvaloniaList<DeviceView> _items = [];
    private CancellationTokenSource _cancel = new();
    private Channel<Unit> _channel = Channel.CreateUnbounded<Unit>();
    public DiscoveryViewViewModel(IStringLocalizer stringLocalizer, IHost host)
    {
        _host = host;
        _assyncScope = _host.Services.CreateAsyncScope();
        // Started before the views exist and not awaited, so the reader is already running when
        // any view model can write.
        _ = process(_cancel!.Token);
        IEnumerable<IDiscovery> discovey = (_assyncScope!.ServiceProvider!.GetService<IEnumerable<IDiscovery>?>() ?? throw new Exception());

        foreach (var d in discovey)
        {
            _items.Add(
                new DeviceView()
                {
                    DataContext
                                    =
                        new DeviceControlViewmodel(stringLocalizer, d, _channel, _cancel.Token)
                }
            );
        }
    }

    private async ValueTask process(CancellationToken token)
    {
        // Runs until the token is cancelled, handling messages one at a time in the order they
        // were written.
        await foreach (var msg in _channel.Reader.ReadAllAsync(token))
        {

            // Properties whose value type has no namespace are dropped; a null Value is kept as null.
            Dictionary<string, object?> pr = msg.Properties.Where(x => x.Value is null || x.Value.GetType().Namespace != null).Select(x => KeyValuePair.Create(x.Id, x.Value)).ToDictionary();

            var internalMessage = msg.InternalType;

            // The last command-line argument is used as-is, so launch arguments decide this value;
            // with no extra arguments it is empty.
            var btype = Environment.GetCommandLineArgs().Skip(1).LastOrDefault() ?? "";

            // The filtered properties are passed as a fresh copy, together with the unit's
            // internal type and the launch-argument value.
            ITV.Misc.Msg validationResult = CoreMessageHelper.GetCreateObjectMessage(internalMessage, btype, new Dictionary<string, object?>(pr));
            // The context is resolved from the scope for each message, so sending depends on the
            // scope not yet being disposed.
            await _assyncScope.ServiceProvider.GetRequiredService<IContextBRIVIRIO>().Send(validationResult);

        }
    }

    public void Dispose()
    {
        // Cancelling first stops the reader loop before the scope it resolves services from is
        // disposed.
        _cancel!.Cancel();
        _cancel.Dispose();
        _assyncScope!.Dispose();
    }
}
