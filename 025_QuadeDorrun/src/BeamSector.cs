/*
 * Declares an empty class with a constructor that does nothing and holds no state.
 */
namespace QuadeDor.run
{
    class BeamSector
    {
        public BeamSector()
        {

        }
    }
}
