using dralaria.boilerplate.data.model;
using dralaria.brivirio.module.services.models;
using dralaria.lib.driver.extension;

/// <summary>
/// Matches a cached SPR user with a person, a person uid or an identifier.
/// </summary>
internal static class SprComparer
{
    /// <summary>
    /// The same person: the uid names the user ("user.{id}" or the id), or the name and surname are the same.
    /// </summary>
    internal static bool Compare(User user, Person person)
        => Compare(user, person.Uid) || (user.Name == person.Bio.Surname && user.ExtendedParams["surname"] == person.Bio.Name);

    internal static bool Compare(User user, string uid)
        => uid == user.Id || uid == "user." + user.Id;

    /// <summary>
    /// One of the user's cards is the identifier (Wiegand: facility and code; smart card: "m"; touch memory: "t").
    /// </summary>
    internal static bool Compare(User user, IIdentifier identifier, CardFormat format)
        => identifier switch
        {
            Identifier<Wiegand> w => user.Cards.Any(c => c.Facility == w.Id.Facility.ToString() && c.Code == w.Id.Card.ToString()),
            Identifier<SmartCard> s => user.Cards.Any(c => c.Facility.ToLower() is "m" or "h" && c.Code == s.Id.Card),
            Identifier<TouchMemory> t => user.Cards.Any(c => c.Facility.ToLower() == "t" && c.Code == t.Id.Id),
            _ => false
        };
}
