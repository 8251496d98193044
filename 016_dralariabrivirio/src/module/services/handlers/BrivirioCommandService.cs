/*
 * Filters an incoming message, finds the device controller for its uid, and runs the requested
 * action on that controller only when the controller's element lists that action. Messages that
 * fail the validator's rule sets, or that carry a verification verdict, are dropped before any
 * lookup. The action is built by the factory and passed to the controller. Its result, or the
 * sanitized exception text, is handed to the inherited send helpers together with a BrivirioId
 * built from the message's source. ProcessEvents does no work.
 */
namespace dralaria.brivirio.module.services.handlers;
internal class BrivirioCommandService : BrivirioHandler, IIDKHandler
{
    private readonly ILogger<BrivirioCommandService> _logger;
    private readonly IDriverContext _context;
    private readonly IFactory _factory;
    private readonly IValidator<Msg> _validator;

    public BrivirioCommandService(
      ILogger<BrivirioCommandService> logger,
      IStringLocalizer<BrivirioCommandService> localizer,
      IDriverContext context,
      IFactory factory,
      IValidator<Msg> validator) : base(localizer)
    {
        _logger = logger;
        _context = context;
        _factory = factory;
        _validator = validator;
    }

    /// <summary>
    /// Passes Brivirio command to <see cref="IDeviceController"/> if it was appropiate.
    /// </summary>
    public async ValueTask Handle(IContextBRIVIRIO context, Msg message, CancellationToken token)
    {
        // Only these three rule sets apply here, and the validator's IsACR set is not run.
        var validationResult = _validator.Validate(
            message, 
            options => options
              .IncludeRuleSets(
                "NotAccountManagment", 
                "NotConfiguration", 
                "NotRoot"));

        // Verification verdicts are dropped even when they pass validation.
        if (!validationResult.IsValid 
            || message.Action == "VERIFICATION_ALLOWED" 
            || message.Action == "VERIFICATION_DENIED")
        {
            return;
        }

        var uid = message.GetParam("uid");
        // A missing controller ends handling without logging, and performAction looks the
        // controller up again for the same uid.
        var controller = getController(uid);
        if (controller == null) return;

        try
        {
            Unit unit = await controller.GetElement(uid, token);
            // The message's Action is matched by Id against the element's actions, and the match's
            // Name is what gets passed on.
            var action = unit.Actions.FirstOrDefault(x => x.Id == message.Action);
            if (!string.IsNullOrEmpty(action.Id))
            {
                performAction(context, message, action.Name);
            }
        }
        catch (Exception ex)
        {
            // Failures while fetching the element are logged as warnings and not rethrown to the
            // caller.
            _logger.LogWarning(LogID, ex, "Action preparation failed: {uid} {Action}", uid, message.Action);
        }
    }

    public Task ProcessEvents(IContextBRIVIRIO context, CancellationToken token)
    {
        return Task.CompletedTask;
    }

    #region Конструкторы ответов

    private async ValueTask performAction(IContextBRIVIRIO context, Msg message, string reactName)
    {
        var uid = message.GetParam("uid");

        var controller = getController(uid);
        var action = _factory.CreateAction(uid, message.Action, message);
        // The reply target is built from the message's source id and source type.
        var id = new BrivirioId(message.SourceId, message.SourceType);

        if (controller != null)
        {
            try
            {
                var result = await controller.PerformAction(action);
                await sendPerformActionResult(context, id, result, CancellationToken.None);
            }
            catch (Exception e)
            {
                _logger.LogWarning(LogID, "Action failed: {0} {1} {2}", uid, message.Action, e);
                // Before it is sent, the exception message goes through sanitizeParam0.
                await sendError(context, id, sanitizeParam0(e.Message), CancellationToken.None);
            }
        }
    }

    #endregion

    /// <summary>
    /// Null means the driver context has no controller for this uid.
    /// </summary>
    private IDeviceController? getController(string uid)
    {
        return _context.GetDeviceController(uid);
    }

}
