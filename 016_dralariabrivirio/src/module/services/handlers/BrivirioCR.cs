/*
 * Routes "PEXT_RUN_REACT" messages by session. A session start looks up the device controller for
 * the reader, picks the data processor with the same AsmName, registers a per-session channel and
 * cancellation source, and starts a background loop that reads that channel. Later messages for
 * the session are written into the channel, and the loop answers each one by sending a reply
 * through the context. A session end removes the entry and cancels its token, which stops the
 * loop. _processes is the state shared between Handle calls and the running loops.
 */
using System.Collections.Concurrent;
using System.Collections.Immutable;
using System.Text.Json;
using System.Threading.Channels;
using dralaria.boilerplate.data.service;
using dralaria.brivirio.module.brivirio_api;
using dralaria.brivirio.module.brivirio_api.models;
using dralaria.brivirio.module.interfaces;
using dralaria.brivirio.module.services.handlers.extensions;
using dralaria.primitives.service.interfaces;
using ITV.Misc;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;

namespace dralaria.brivirio.module.services.handlers;

internal class BrivirioCR : BrivirioHandler, IIDKHandler
{
    private readonly ILogger _logger;
    private readonly IDriverContext _context;

    /// <summary>
    /// Keyed by the "pext_session_guid" parameter. Entries are added on session start and removed
    /// on session end.
    /// </summary>
    private readonly ConcurrentDictionary<Guid, IdReadProcess> _processes = new();

    public BrivirioCR(ILogger<BrivirioCR> logger, IStringLocalizer<BrivirioCR> localizer, IDriverContext driverContext) : base(localizer)
    {
        _context = driverContext;
        _logger = logger;
    }


    public ValueTask Handle(IContextBRIVIRIO context, Msg message, CancellationToken token)
    {
        // Messages with any other action are ignored.
        if (message.Action != "PEXT_RUN_REACT")
        {
            return ValueTask.CompletedTask;
        }

        var sessionUid = message.GetParamAsGuid("pext_session_guid");

        switch (message.GetParam("pext_action"))
        {
            case "PEXT_SESSION_STARTED":
                var readerSession = ReaderSession.Create(message);
                var implReader = _context.GetDeviceController(readerSession.Uid);

                // The first processor whose AsmName equals the controller's is used. If the
                // controller is null, the comparison is against null.
                var factoryDataProcessor = _context.GetService<IEnumerable<IFactoryDataProcessor>>()
                    .FirstOrDefault(x => x.AsmName == implReader?.AsmName);

                // Without a processor the session is never registered, so its later messages are
                // dropped by the default branch.
                if (factoryDataProcessor is null)
                {
                    return ValueTask.CompletedTask;
                }

                // The indexer replaces any existing entry for the same session guid.
                _processes[sessionUid] = new IdReadProcess(
                    readerSession.Uid,
                    readerSession,
                    Channel.CreateUnbounded<Msg>(),
                    new CancellationTokenSource());

                // The call is not awaited. The loop keeps running after Handle returns.
                processReaderSession(context, factoryDataProcessor, _processes[sessionUid].IncomingStream, _processes[sessionUid].Session, _processes[sessionUid].TokenSource.Token);

                break;

            case "PEXT_SESSION_ENDED":
                // Cancelling the token ends ReadAllAsync in the session loop. An unknown guid is
                // ignored.
                if (_processes.TryRemove(sessionUid, out var process))
                {
                    process.TokenSource.Cancel();
                    process.TokenSource.Dispose();
                }

                break;

            default:
                // Messages for unregistered sessions are dropped.
                if (_processes.TryGetValue(sessionUid, out var cr))
                {
                    cr.IncomingStream.Writer.TryWrite(message);
                }

                break;
        }
        return ValueTask.CompletedTask;

    }


    private async ValueTask processReaderSession(IContextBRIVIRIO context, IFactoryDataProcessor factoryDataProcessor, ChannelReader<Msg> channel, ReaderSession session, CancellationToken token)
    {
        // Yielding lets Handle return before the control reader is created and the loop starts.
        await Task.Yield();

        IControlReader cr = factoryDataProcessor.CreateControlReader(session.Uid);

        // The loop runs until the session token is cancelled.
        await foreach (var incommingMessage in channel.ReadAllAsync(token))
        {
            var pextAction = incommingMessage.GetParam("pext_action");

            Msg? message;
            switch (pextAction)
            {
                case "GET_OPTIONS":
                    message = CrExtensions.GetSupportedOptions(cr, session);
                    break;
                case "PEXT_GET_DATA":
                    message = CrExtensions.GetSupportedOptions(cr, session);
                    break;                

                default:
                    // Any other action throws, which ends the loop for this session.
                    throw new Exception("There are not command");                    
            }
                       

            await context.Send(message!);
        }
    }

    /// <summary>
    /// This handler has no background work.
    /// </summary>
    public Task ProcessEvents(IContextBRIVIRIO context, CancellationToken token)
    {
        return Task.CompletedTask;
    }
}
