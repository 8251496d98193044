/*
 * Answers a reader capability query with a NOT_SUPPORTED action, or a SUPPORTED action carrying
 * the reader's options as an integer.
 */
using dralaria.boilerplate.data.service;
using dralaria.brivirio.module.brivirio_api.models;

namespace dralaria.brivirio.module.services.handlers.extensions;

internal static class CrExtensions
{
    internal static ITV.Misc.Msg GetSupportedOptions(this IControlReader reader, ReaderSession session)
    {
        // Called as an extension method, a null reader lands here and is answered before its
        // Options is read.
        if (reader == null) 
            return session.CreateAction("NOT_SUPPORTED");

        return 
            session.CreateAction("SUPPORTED",
                new Dictionary<string, object>()
                {
                    ["supported_types"] = (int)reader.Options
                });
    }

}
