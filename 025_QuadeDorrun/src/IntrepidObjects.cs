/*
 * Object type names; the controller type is the base name with _MICROTRACK appended.
 */
namespace QuadeDor.run
{

    /// <summary>
    /// Стандартные имена объектов
    /// </summary>
    abstract class IntrepidObjects
    {
        public const string ObjIntrepid2 = "INTREPID2";
        public const string ObjIntrepid2Ctrl = ObjIntrepid2 + "_MICROTRACK";
        
    }
}
