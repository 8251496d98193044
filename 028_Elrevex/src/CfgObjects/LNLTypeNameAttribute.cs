namespace CfgObjects
{
  // Marks LNL class within CfgObjects with it's OnGuard type name 
  // usually of the format 'Lnl_%%' or 'LNL_%%'
  [System.AttributeUsage (System.AttributeTargets.Class, Inherited = true, AllowMultiple = false)]
  internal class LNLTypeNameAttribute : System.Attribute
  {
    /// <summary>
    /// The OnGuard type name exactly as written, with its mixed "Lnl_" and "LNL_" casing.
    /// </summary>
    internal readonly string ElrevexTypeName;

    /// <summary>
    /// Inherited = true, so a subclass without its own attribute reports its base's type name.
    /// </summary>
    internal LNLTypeNameAttribute (string typeName)
    {
      ElrevexTypeName = typeName;
    }
  }

  // Marks OnGuard ID-field
  internal class LNLKeyAttribute : System.Attribute
  {
  }
}
