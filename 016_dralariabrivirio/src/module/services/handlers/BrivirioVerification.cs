/*
 * Runs verification requests to BRIVIRIO units and waits for their replies. SendRequest registers
 * one awaiter per unit uid in a shared dictionary, queues the request on an unbounded channel and
 * starts a timeout. ProcessEvents, running in the background, drains the channel and sends the
 * messages through the context. Handle completes the awaiter when an allowed or denied reply
 * arrives. A request ends as Allowed, Denied or, when its awaiter is cancelled, Timeout, which
 * also queues a timeout notice.
 */
using dralaria.boilerplate.data.model;
using dralaria.boilerplate.data.service;
using dralaria.brivirio.module.brivirio_api.models;
using dralaria.brivirio.module.interfaces;
using dralaria.primitives.dto;
using dralaria.primitives.service.interfaces;
using ITV.Misc;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using System.Collections.Concurrent;
using System.Threading.Channels;

namespace dralaria.brivirio.module.services.handlers;

/// <summary>
/// Channel item: with IsTimeout false it carries the parameters of a request to send; with true
/// only Id is used, for the timeout notice.
/// </summary>
readonly record struct VerificationInfo(bool IsTimeout, BrivirioId Id, Dictionary<string, object> MessageData);
record struct VerificationContainer(TaskCompletionSource<VerificationResult> ResponseAwaiter);
internal class BrivirioVerification : BrivirioHandler, IVerificationLogic, IIDKHandler
{
    private readonly ILogger _logger;
    readonly IDriverContext _context;

    /// <summary>
    /// Written by SendRequest and drained by ProcessEvents, so requests and timeout notices reach
    /// the context in queue order.
    /// </summary>
    private Channel<VerificationInfo> _channel = Channel.CreateUnbounded<VerificationInfo>();
    /// <summary>
    /// Pending awaiters keyed by unit uid; there is at most one per unit, because a new request for
    /// the unit cancels the old one.
    /// </summary>
    private ConcurrentDictionary<string, VerificationContainer> _requestsContainers = new ();

    public BrivirioVerification(ILogger<BrivirioVerification> logger, IStringLocalizer<BrivirioVerification> localizer, IDriverContext context) : base(localizer)
    {
        _logger = logger;
        _context = context;
    }

    public async ValueTask Handle(IContextBRIVIRIO context, Msg message, CancellationToken token)
    {
        // Other actions are ignored here. A reply is matched by its "uid" parameter against the
        // unit uids that SendRequest uses as keys.
        if (message.Action is "VERIFICATION_ALLOWED" or "VERIFICATION_DENIED")
        {
            var uid = message.GetParam("uid");
            // TryRemove claims the awaiter, so a reply and the timeout callback cannot both
            // complete it; a late reply finds nothing and is only logged.
            if (_requestsContainers.TryRemove(uid, out var container))
            {
                var result = message.Action == "VERIFICATION_ALLOWED" ? VerificationResult.Allowed : VerificationResult.Denied;

                var brivirioId = new BrivirioId(message.SourceId, message.SourceType);
                string key = result == VerificationResult.Allowed ? "verification_allowed" : "verification_denied";
                await sendMessage(context, brivirioId, _localizer[key], token);

                // Completing the awaiter resumes the SendRequest waiting on it, after the
                // localized notice has gone out.
                container.ResponseAwaiter.SetResult(result);
            }
            else 
                _logger.LogWarning(LogID, "Verification request cannot be finished: there is no response awaiter {0}", uid);

            return;
        }
    }

    //background procedure sending verification requests to BRIVIRIO units
    public async Task ProcessEvents(IContextBRIVIRIO context, CancellationToken token)
    {
        // Loops until the token is cancelled.
        await foreach (var (isTimeout, id, messageData) in _channel.Reader.ReadAllAsync(token))
        {
            // A timeout item sends only the localized notice, not a request.
            if (isTimeout)
            {
                await sendMessage(context, id, _localizer["verification_timeout"], token);
                continue;
            }

            var message = new Msg(id.Type, id.Id, "VERIFICATION_REQUEST");
            foreach(var kvp in messageData)
                message.SetParam(kvp.Key, kvp.Value);
            // The localized notice is sent before the request itself.
            await sendMessage(context, id, _localizer["verification_request"], token);
            await context.Send(message);
        }
    }

    public async ValueTask<VerificationResponse<TIdentifier, TStateObject>> SendRequest<TIdentifier,TStateObject>(VerificationRequest<TIdentifier,TStateObject> request, CancellationToken token) 
        where TIdentifier : IIdentifier
    {
        // Copies the request's identifying fields, so each return path only sets
        // VerificationResult.
        var response = new VerificationResponse<TIdentifier, TStateObject>()
        {
            UnitUid = request.UnitUid,
            RequestId = request.RequestId,
            Identifier = request.Identifier,
            PersonUid = request.PersonUid,
            StateObject = request.StateObject,
        };

        var dc = _context.GetDeviceController(request.UnitUid);
        // An unknown unit, or one without objid and objtype properties, is denied at once without
        // contacting BRIVIRIO.
        if (dc == null)
        {
            _logger.LogError(LogID, "Device is not found. Uid: {0}", request.UnitUid);
            return response with { VerificationResult = VerificationResult.Denied};
        }

        var unit = await dc.GetElement(request.UnitUid);
        var objid = unit.Properties.FirstOrDefault(x => x.Id == "objid")?.Value?.ToString();
        var objtype = unit.Properties.FirstOrDefault(x => x.Id == "objtype")?.Value?.ToString();
        if (string.IsNullOrEmpty(objid) || string.IsNullOrEmpty(objtype))
        {
            _logger.LogError(LogID, "ObjId and ObjType were empty. Uid: {0}", request.UnitUid);
            return response with { VerificationResult = VerificationResult.Denied };
        }

        // Linked to the caller's token, so both the caller's cancellation and the timeout below
        // reach the awaiter through one callback; disposal at method end drops that callback.
        using var verifyCts = CancellationTokenSource.CreateLinkedTokenSource(token);

        var tcs = new TaskCompletionSource<VerificationResult>();

        var timeout = request.Timeout;
        // For example, a 5000 ms timeout becomes 4000; a value of 1000 or less is kept as is.
        if (timeout > 1000)
            timeout -= 1000; // deduct one sec to compensate network delays

        // An older pending request for the same unit is cancelled, so that earlier call returns
        // Timeout.
        if (_requestsContainers.TryRemove(request.UnitUid, out var oldawt))
            oldawt.ResponseAwaiter.SetCanceled();
        _requestsContainers[request.UnitUid] = new VerificationContainer()
        {
            ResponseAwaiter = tcs
        };

        _logger.LogDebug(LogID, "Verification request registered: user {0} unit {1} id {2}, timer set {3}", request.PersonUid, request.UnitUid, request.RequestId, timeout);

        // Fires on timeout or caller cancellation; removing the entry first keeps a late Handle
        // reply from also completing it.
        verifyCts.Token.Register(() =>
        {
            if (_requestsContainers.TryRemove(request.UnitUid, out var container))
                container.ResponseAwaiter.SetCanceled();
        });

        // The unit receives the reduced timeout.
        var messageData = new Dictionary<string, object>()
        {
            {"request_id",request.RequestId},
            {"timeout",timeout},
            {"person_uid",request.PersonUid },
        };
        var brivirioId = new BrivirioId(objid, objtype);
        await _channel.Writer.WriteAsync(new VerificationInfo(
            IsTimeout: false, 
            Id: brivirioId   ,
            MessageData: messageData), token);

        // The timer starts only after the request has been queued.
        verifyCts.CancelAfter(timeout);

        try
        {
            // SetCanceled makes this await throw, which leads to the catch and a Timeout result.
            var result = await tcs.Task;
            _logger.LogDebug(LogID, "Verification request finished: user {0} unit {1} id {2}, result {3}", request.PersonUid, request.UnitUid, request.RequestId, result);
            return response with { VerificationResult =  result };
        }
        catch (Exception ex)
        {
            _logger.LogError(LogID, ex, "Verification request finished: user {0} unit {1} id {2}, timeout", request.PersonUid, request.UnitUid, request.RequestId);
            // The notice is queued for ProcessEvents rather than sent here.
            await _channel.Writer.WriteAsync(new VerificationInfo(
                IsTimeout: true,
                Id: brivirioId,
                MessageData: messageData), token);
            return response with { VerificationResult = VerificationResult.Timeout };
        }
    }
}
