// Stands in for the person-extension ActiveX interop (AxServicePEXT): the reader option flags sent as supported_types.
namespace AxServicePEXT
{
    [Flags]
    public enum ReaderOptions { None = 0, Card = 1, Finger = 2, Face = 4 }
}
