/*
 * Declares an empty public class in the AldaTor namespace, with no members.
 */
namespace AldaTor
{
    public class Class1
    {
    }
}
