/*
 * Declares a class whose only member is an empty public constructor.
 */
namespace QuadeDor.WinApi
{
    internal class Consts
    {
        public Consts()
        {
        }
    }
}
