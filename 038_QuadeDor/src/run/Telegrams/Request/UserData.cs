/*
 * Converts a User into the pipe-separated field list of the add-user telegram. Create copies the
 * identity fields, resolves the profile name through the user's access points, converts up to
 * three card codes to hex, and defaults the expiry date. GetMessage then formats the result.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using QuadeDor.run.Devices;
using SharpUtils;

namespace QuadeDor.run.Telegrams.Request
{
    internal class UserData
    {
        /// <summary>
        /// Id, last name and first name come first, followed by three empty fields. Then come the
        /// profile, three card slots, and the begin and expiry dates, each followed by '|'.
        /// </summary>
        private const string FORMAT_TGM = "{0}|{1}|{2}||||{3}|{4}|{5}|{6}|{7}|{8}|";
        private const string FORMAT_DATE_TIME = "yyyy-MM-dd HH:mm:ss";
        private const int NUM_OF_CARD = 3;

        public String Id { get; private set; }
        public String LastName { get; private set; }
        public String FirstName { get; private set; }
        public String CompanyOrMastergroup { get; private set; }
        public String Profile { get; private set; }
        public String[] Cards { get; private set; }
        public DateTime? Begin { get; set; }
        public DateTime? Expired { get; set;}

        private UserData(){}

        public String GetMessage()
        {
            return String.Format( FORMAT_TGM, Id, LastName, FirstName, Profile, Cards[0], 
                Cards[1], Cards[2], DateToString( Begin ), DateToString( Expired ) );
        }

        /// <summary>
        /// Always returns exactly three strings, so GetMessage can index Cards[0..2]. Missing cards
        /// and codes that are not numeric become empty strings, and cards beyond the third are
        /// dropped.
        /// </summary>
        private static String[] getCards( IReadOnlyList<User.Card> cards )
        {
            return Enumerable.Range( 0, NUM_OF_CARD )
                .Select( i =>
                {
                    UInt32 hex;
                    if ( i < cards.Count && UInt32.TryParse( cards[i].Code, out hex ) )
                    {
                        // Reverses the byte order of the code. On a little-endian machine, "1"
                        // becomes 0x01000000 and is printed as "0000000001000000".
                        hex = BitConverter.ToUInt32( BitConverter.GetBytes( hex ).Reverse().ToArray(), 0 );
                        return hex.ToString("X16");
                    }
                    return String.Empty;
                } ).ToArray();
        }

        /// <summary>
        /// Returns the name of the first profile whose core type and id match any of the user's
        /// access points, or the empty string if none matches.
        /// </summary>
        private static String getNameProfile( User user, IEnumerable<Profile> profiles )
        {
            List<Level.AccessPoint> aps = SprParser.Get().GetAccessPoints(user, true).ToList();
            Profile p = profiles.FirstOrDefault( profile => aps.Any( ap => ap.Type == profile.CoreType && ap.Id == profile.CoreId ) );
            if( p!= null ) return p.NameProfile;
            return String.Empty;
        }

        private String DateToString( DateTime? dateTime )
        {
            if ( !dateTime.HasValue )
                return String.Empty;
            // Invariant culture keeps the date format independent of the machine's locale
            // settings.
            return dateTime.Value.ToString( FORMAT_DATE_TIME, CultureInfo.InvariantCulture );
        }

        internal static UserData Create( User user,IEnumerable<Profile> allProfiles)
        {
            return new UserData()
            {
                Id = user.Id,
                LastName = user.Name,
                FirstName = user.ExtendedParams.ContainsKey("surname")? user.ExtendedParams["surname"]:String.Empty,
                Profile = getNameProfile( user, allProfiles ),
                Begin = user.Begin,
                Expired = !user.Expired.HasValue && user.Begin.HasValue ? user.Begin.Value.AddDays(1) : user.Expired,
                Cards = getCards( user.Cards )
            };
        }
    }
}
