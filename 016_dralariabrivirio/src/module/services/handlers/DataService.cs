/*
 * Handles configuration and ACR messages using the parsing and registry methods it inherits. A
 * root INIT message parses the listed configuration sections. Other messages are first filtered by
 * two validator rule sets. Those that pass are removed from or added to the ACR registry, or
 * handed to OnDynamic, whose Msg result is sent back through the context.
 */
using dralaria.brivirio.module.interfaces;
using ITV.Misc;
using Microsoft.Extensions.Logging;

using System.Xml.Serialization;
using system.parse.data_prepare.handlers;
using FluentValidation;
using FluentValidation.Results;

namespace dralaria.brivirio.module.services.handlers;
internal class DataService : SprParser, IIDKHandler
{
    private readonly ILogger _logger;

    private readonly IValidator<Msg> _validator;

    /// <summary>
    /// Event id 5 tags every debug log written by this handler.
    /// </summary>
    private EventId LogId = new EventId(5, "brivirio");

    public DataService(ILogger<DataService> logger, IValidator<Msg> validator) : base(logger)
    {
        _logger = logger;
        _validator = validator;
    }


    public Task ProcessEvents(IContextBRIVIRIO context, CancellationToken token)
    {
        return Task.CompletedTask;
    }
    public async ValueTask Handle(IContextBRIVIRIO context, Msg message, CancellationToken token)
    {

        // Only an INIT from DRALARIA_ROOT loads configuration. Other INIT messages fall through to
        // ACR registration below.
        if (message.SourceType == "DRALARIA_ROOT" && message.Action == "INIT")
        {
            ParseSPRConfig(message, "time_zones", "access_levels", "accounts", "departments", "holidays", "shiftworks");
            return;
        }

        var resVal = _validator.Validate(message, options => options.IncludeRuleSets("NotAccountManagment"));
        var resVal_ACR = _validator.Validate(message, options => options.IncludeRuleSets("IsACR"));

        // A message is skipped only when it passes "NotAccountManagment" and fails "IsACR". Every
        // other combination goes on.
        if (!resVal_ACR.IsValid && resVal.IsValid)
        { return; }

        switch (message.Action)
        {
            case "DISABLE_OBJ" or "DELETE":
                _logger.LogDebug(LogId, "Container remove ACR: {SourceId} {SourceType}", message.SourceId, message.SourceType);
                // The entry is identified by the SourceId and SourceType pair.
                DeleteACR(message.SourceId, message.SourceType);
                return;

            case "INIT":
                var uid = message.GetParam("uid");
                var id = message.SourceId;
                var type = message.SourceType;

                _logger.LogDebug(LogId, "Container update ACR: {uid} = {type}:{id}", uid, type, id);
                // Maps the "uid" parameter to the message's type and id.
                AddACR(uid, id, type);
                return;
        }

        // Only a Msg result is sent. Any other result produces no reply.
        if (OnDynamic(message) is Msg msg)
        {
            await context.Send(msg!);
        }
    }

}
