using System.Linq;

using lorvevia.run.Intellect.Notices;
using lorvevia.run.Intellect.Objects;
using lorvevia.run.Protocol.Impl;
using lorvevia.run.Utility;

using SharpUtils;

namespace lorvevia.run.Transport
{
    /// <summary>
    /// Which host persons the cabinet keeps as owners: those not blocked that hold an access level,
    /// or, with force (_force_spr), every one not blocked.
    /// </summary>
    internal static class SprValidator
    {
        internal static bool CheckUser(User user, bool force)
        {
            return user != null && !user.IsBlocked && (force || !user.IsNeverLevel);
        }
    }

    /// <summary>
    /// A host person as a cabinet owner: the person's name is the last name, the lorvevia person
    /// params fill the rest, and each active level is an access to the cabinet keys among its
    /// access points (with force, a level without keys is sent as well).
    /// </summary>
    internal static class SprConverter
    {
        internal static Owner ConvertToOwner(User user, bool force)
        {
            var owner = new Owner
            {
                Id = user.Id,
                LastName = user.Name,
                FirstName = user.GetUserParam(Params.SURNAME, " "),
                MidName = user.GetUserParam(Params.PATRONYMIC),
                Address = user.GetUserParam(Params.ADDRESS),
                Phone1 = user.GetUserParam(Params.PHONE),
                Phone2 = user.GetUserParam(Params.PHONE_WORK),
                ExtrInfo1 = user.GetUserParam(Params.EMAIL),
                ExtrInfo2 = user.GetUserParam(Params.COMPANY),
                ExtrInfo3 = user.GetUserParam(Params.DIVISION),
                ExtrInfo4 = user.GetUserParam(Params.ANY_INFO),
                MaxLoginCount = user.GetUserParamAsInt(Params.MAX_LOGIN),
                MaxPickUpKeyCount = user.GetUserParamAsInt(Params.MAX_PICKUP),
                StartDate = user.Begin.HasValue ? user.Begin.ToSQLString() : string.Empty,
                EndDate = user.Expired.HasValue ? user.Expired.ToSQLString() : string.Empty,
            };
            owner.Accesses = SprParser.Get().GetLevels(user)
                .Select(level => new Access
                {
                    Id = level.Number.ToString(),
                    Name = string.Empty,
                    Type = Objects.KEY,
                    Temporary = string.Empty,
                    Code = string.Empty,
                    Keys = level.AccessPoints
                        .SelectMany(point => Root.Instance.FindAllChildren<Key>(k => k.CoreId == point.Id, false))
                        .Select(k => new KeyIdBase { Id = k.Id }).ToArray()
                })
                .Where(access => force || access.Keys.Any()).ToArray();
            return owner;
        }
    }
}
