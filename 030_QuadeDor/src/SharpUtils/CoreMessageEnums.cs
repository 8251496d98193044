namespace SharpUtils
{
    /// <summary>Actions, proxy and object types of the messages a driver sends to the core (spelled as the core reads them).</summary>
    internal enum CoreMessageType { SYSTEM_MESSAGE }
    internal enum CoreMessageProxyType { CORE }
    internal enum CoreMessageObjType { DEPARTMENT, PERSON }
}
