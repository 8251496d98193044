using System;

namespace QuadeDor.zalrifen_run.Utils.AM
{
	internal static class AMGeneratorId
    {
        /// <summary>
        /// With external ids enabled, a user without "external_id" throws KeyNotFoundException.
        /// </summary>
        public static String User(SharpUtils.User user)
        {
            if(!Program.UseExternalId)
                return user.Id;
            return user.ExtendedParams["external_id"];
        }
    }
}
