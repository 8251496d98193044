using System;

namespace QuadeDor.zalrifen_run.Utils.AM
{
	internal static class AMGeneratorId
    {
        /// <summary>
        /// With external ids enabled, a user without "external_id" gives null.
        /// </summary>
        public static String User(SharpUtils.User user)
        {
            if(!Program.UseExternalId)
                return user.Id;
            return user.ExtendedParams.ContainsKey("external_id") ? user.ExtendedParams["external_id"] : null;
        }
    }
}
