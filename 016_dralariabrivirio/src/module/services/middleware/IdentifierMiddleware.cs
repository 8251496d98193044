/*
 * Adds to a message who or what was identified, by appending localized clauses to param0 and
 * setting related parameters. Processed runs one branch, in this order: a person_uid resolved
 * against DataService users, then a Person object's bio name, then an IIdentifier card. The card
 * branch matches a user by identifier and card format, takes a facility and code pair from the
 * identifier kind, and replaces it with the formatter's result when that is non-default. It then
 * writes facility_code, card and param0.
 */
using System.Text;
using dralaria.boilerplate.data.model;
using dralaria.brivirio.module.services.handlers;
using dralaria.brivirio.module.services.models;
using dralaria.lib.driver.extension;

namespace dralaria.brivirio.module.services.middleware;
/// <summary>
/// The default value, with both strings null, marks an identifier kind the switch below does not
/// handle.
/// </summary>
internal readonly record struct Card(string Facility, string Code);
internal class IdentifierMiddleware : IBrivirioMiddleware
{
  private readonly DataService _dataService;
  private readonly IIdentifierFormatter _identifierFormatter;
  private readonly IStringLocalizer<IdentifierMiddleware> _localizer;

  public IdentifierMiddleware(DataService dataService, IIdentifierFormatter identifierFormatter, IStringLocalizer<IdentifierMiddleware> localizer)
  {
    _dataService = dataService;
    _identifierFormatter = identifierFormatter;
    _localizer = localizer;
  }

  public bool NeedProcessed(Msg? msg)
  {
    // Any one of the three inputs is enough, but Processed checks person_uid first, then person,
    // then identifier.
    return !string.IsNullOrEmpty(msg.GetParam("person_uid")) || msg.Get("identifier") is IIdentifier || msg.Get("person") is Person;
  }


  public void Processed(ref Msg? msg)
  {
    User? user = null;
    var param0 = msg!.GetParam("param0");

    // The builder starts from param0, so each branch appends to the existing text.
    var sb = new StringBuilder(param0);

    if (!string.IsNullOrEmpty(msg.GetParam("person_uid")))
    {
      var userId = msg.GetParam("person_uid");
      // When no user matches, FirstOrDefault yields a default pair whose Value is null.
      var userEntry = _dataService.IntellectUsers.FirstOrDefault(x => SprComparer.Compare(x.Value, userId));
      user = userEntry.Value;
      if (user != null)
      {
        msg.SetParam("param1", user.Id);
        sb.Append(' ').AppendFormat("{0}: {1} {2}.", _localizer["user"], user.Name, user.ExtendedParams["surname"]);
        msg.SetParam("param0", sb.ToString());
      }
      // person_uid is removed whether or not a user was found, and returning here skips the person
      // and identifier branches.
      msg.RemoveParam("person_uid");
      return;
    }
    else if (msg.Get("person") is Person localPerson)
    {
      // Name and surname are trimmed and joined, so a missing part leaves only the other one, and
      // if both are empty param0 is written back unchanged.
      var fio = string.Join(" ", localPerson.Bio.Name?.Trim(), localPerson.Bio.Surname?.Trim()).Trim();
      if (!string.IsNullOrEmpty(fio))
        sb.Append(' ').AppendFormat(".{0}: {1}.", _localizer["user"], fio);

      msg.SetParam("param0", sb.ToString());
      return;

    }
    else if (msg.Get("identifier") is IIdentifier exactIdentifier && user == null)
    {
      var cardFormat = msg.Get<CardFormat>("card_format");
      var userEntry = _dataService.IntellectUsers.FirstOrDefault(x => SprComparer.Compare(x.Value, exactIdentifier, cardFormat));

      // A default pair means no match, so param1 is set only on a match, and it is set to the
      // dictionary key rather than user.Id.
      if (!userEntry.Equals(default(KeyValuePair<string, User>)))
      {
        user = userEntry.Value;
        msg.SetParam("param1", userEntry.Key);
      }

      // Wiegand uses its numeric facility and card, smart cards use facility "m", and touch-memory
      // keys use "t".
      Card card = exactIdentifier switch
      {
        Identifier<Wiegand> w => new(w.Id.Facility.ToString(), w.Id.Card.ToString()),
        Identifier<SmartCard> sc => new("m", sc.Id.Card),
        Identifier<TouchMemory> tm => new("t", tm.Id.Id),
        _ => default,
      };

      // Unhandled identifier kinds skip the card parameters and text, but identifier is still
      // removed below.
      if (card != default)
      {
        var formatted = _identifierFormatter.ToFormattedIdentifier(exactIdentifier, cardFormat);
        if (formatted != default)
          card = new(formatted.Facility, formatted.Card);

        msg.SetParam("facility_code", card.Facility);
        msg.SetParam("card", card.Code);

        // With facility 12 and code 3456, the text gains " <Card>: (12) 3456.", followed by the
        // user clause when a user matched.
        sb.Append(' ').AppendFormat("{0}: ({1}) {2}.", _localizer["Card"], card.Facility, card.Code);
        if (user != null)
          sb.Append(' ').AppendFormat("{0}: {1} {2}.", _localizer["user"], user.Name, user.ExtendedParams["surname"]);

        msg.SetParam("param0", sb.ToString());
      }
      msg.RemoveParam("identifier");
    }
  }
}
