/*
 * Derives display and file data for a user: a full name from extended parameters, a photo path,
 * and whether any access level is inherited. The static constructor runs once before any member is
 * used. It works out the photo folder under the path looked up by "InstallPath" and creates that
 * folder if missing.
 */
namespace QuadeDor
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Text;
    using ITV.AppSetting;
    using ITV.Misc;
    using SharpUtils;
    internal static class UserExtensions
    {
        private static string _bmpPersonDir;
        static UserExtensions()
        {
            string intellectRoot = ITVRegInfo.GetValue("InstallPath", IntellectRoot.Root);
            _bmpPersonDir = Path.Combine(intellectRoot, "Bmp", "Person");
            if (!Directory.Exists(_bmpPersonDir))
                Directory.CreateDirectory(_bmpPersonDir);
        }

        internal static string GetFullName(this SharpUtils.User user)
        {
            if (user == null) throw new ArgumentNullException("user");
            var fullName = new StringBuilder(user.Name);
            // Blank parts are skipped, so name "A" with surname "B" and a blank patronymic gives
            // "A B".
            if (!string.IsNullOrWhiteSpace(user.ExtendedParams["surname"]))
                fullName.AppendFormat(" {0}", user.ExtendedParams["surname"]);
            if (!string.IsNullOrWhiteSpace(user.ExtendedParams["patronymic"]))
                fullName.AppendFormat(" {0}", user.ExtendedParams["patronymic"]);
            return fullName.ToString();
        }

        internal static string GetPhotoPath(this SharpUtils.User user)
        {
            if (user == null) throw new ArgumentNullException("user");
            // Only builds the path; it does not check that the file exists.
            return Path.Combine(_bmpPersonDir, user.Id + ".bmp");
        }

        internal static bool IsAccessLevelInherited(this SharpUtils.User user)
        {
            if (user == null) throw new ArgumentNullException("user");
            // True exactly when GetLevelId on the same list starts with its "," marker.
            return user.Levels.Any(l => l.Inherited);
        }
    }
}
