/*
 * Resolves person_uid to a DataService user, sets param1 to that user's id and appends a localized
 * user clause to param0. person_uid is removed whether or not a user is found.
 */
using dralaria.brivirio.module.services.handlers;

namespace dralaria.brivirio.module.services.middleware;
internal class PersonMiddleware : IBrivirioMiddleware
{
  private readonly DataService _dataService;
  private readonly IStringLocalizer<PersonMiddleware> _localizer;

  public PersonMiddleware(DataService dataService, IStringLocalizer<PersonMiddleware> localizer)
  {
    _dataService = dataService;
    _localizer = localizer;
  }

  public bool NeedProcessed(Msg? msg)
  {
    return !string.IsNullOrEmpty(msg.GetParam("person_uid"));
  }

  public void Processed(ref Msg? msg)
  {
    string uid = msg!.GetParam("person_uid");
    // When nothing matches, the default pair gives a null Value, which leaves param0 and param1
    // untouched.
    var user = _dataService.IntellectUsers.FirstOrDefault(x => SprComparer.Compare(x.Value, uid)).Value;
    if (user != null)
    {
      msg.SetParam("param1", user.Id);

      var param0 = msg!.GetParam("param0");
      // A period goes in only when param0 has text that does not already end in one, so "Door
      // opened" becomes "Door opened. <user>: N S. ", while "Door opened." gets no extra period.
      var division = string.IsNullOrWhiteSpace(param0) || param0.TrimEnd().EndsWith('.')
        ? ""
        : ".";

      param0 = $"{param0}{division} {_localizer["user"]}: {user.Name} {user.ExtendedParams["surname"]}. ";
      msg.SetParam("param0", param0);
    }
    msg.RemoveParam("person_uid");
  }
}
