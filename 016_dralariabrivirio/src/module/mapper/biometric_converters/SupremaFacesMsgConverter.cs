/*
 * Turns an array of face records into two message parameters: the whole array as JSON text, and
 * its element count.
 */
using System.Text.Json;
using ITV.Misc;
using dralaria.brivirio.module.brivirio_api.models;
using AutoMapper;

namespace dralaria.brivirio.module.mapper.biometric_converters;
internal sealed class SupremaFacesMsgConverter : ITypeConverter<SupremaFaceData[], Msg>
{
    internal const string SUPREMA_FACES = "zalrifen_faces";
    internal const string SUPREMA_FACES_COUNT = "zalrifen_faces_count";
    /// <summary>
    /// Fills the passed-in destination and returns that same instance rather than a new message.
    /// </summary>
    public Msg Convert(SupremaFaceData[] source, Msg destination, ResolutionContext context)
    {
        destination.SetParam(SUPREMA_FACES, JsonSerializer.Serialize(source));
        destination.SetParam(SUPREMA_FACES_COUNT, source.Length);
        return destination;
    }
}
