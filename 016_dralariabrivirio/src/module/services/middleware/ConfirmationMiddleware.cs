/*
 * Appends a localized approval note that names the confirming users to a message's param0.
 * Processed scans confirmation_uid_0 through confirmation_uid_4 and resolves each id to "Name
 * surname" through DataService users, falling back to the raw id. It removes each parameter it
 * finds and writes the joined names back into param0.
 */
using dralaria.brivirio.module.services.handlers;

namespace dralaria.brivirio.module.services.middleware;
internal class ConfirmationMiddleware : IBrivirioMiddleware
{
  private readonly DataService _dataService;
  private readonly IStringLocalizer<ConfirmationMiddleware> _localizer;

  public ConfirmationMiddleware(DataService dataService, IStringLocalizer<ConfirmationMiddleware> stringLocalizer)
  {
    _dataService = dataService;
    _localizer = stringLocalizer;
  }

  public bool NeedProcessed(Msg? msg)
  {
    return msg["confirmation_uid_0"] is not null;
  }

  public void Processed(ref Msg? msg)
  {
    // Only five slots are scanned, so confirmation_uid_5 and higher stay on the message.
    const int mapCount = 5;
    var param0 = msg!.GetParam("param0");
    if (msg["confirmation_uid_0"] is not null)
    {
      var usersName = "";
      foreach (var paramName in Enumerable.Range(0, mapCount).Select(x => $"confirmation_uid_{x}"))
      {
        var userId = msg.GetParam(paramName);
        if (userId != null)
        {
          // Names join with ", ", so with param0 "Door opened" and two matched users param0
          // becomes "Door opened. <approved> (N1 S1, N2 S2)".
          usersName = !string.IsNullOrEmpty(usersName) ? usersName + ", " + getUser(userId) : getUser(userId) ?? "";
          msg.RemoveParam(paramName);
        }
      }
      param0 = $"{param0}. {_localizer["approved"]} ({usersName})";
      msg.SetParam("param0", param0);
    }
    else if (msg["confirmation_id_0"] is not null)
    {
      // This branch runs only when confirmation_uid_0 is absent, and it removes confirmation_id_0
      // without changing param0.
      msg.RemoveParam("confirmation_id_0");
    }
  }

  /// <summary>
  /// When SprComparer matches no user, the uid itself is returned as the display text.
  /// </summary>
  private string? getUser(string uid)
  {
    var users = _dataService.IntellectUsers.Values;
    var user = users.FirstOrDefault(x => SprComparer.Compare(x, uid));
    if (user is not null) return user.Name + " " + user.ExtendedParams["surname"];
    return uid;
  }
}
