/*
 * Mutable x/y pair mirroring the native RSPoint. FromRSPoint and ToRSPoint copy both fields into
 * an object or struct that already exists, so RSNetSlapInfo can reuse its preallocated points.
 */
namespace RSNet
{
    public class RSNetPoint
    {
        private int m_x;
        private int m_y;

        public RSNetPoint()
        {
            m_x = 0;
            m_y = 0;
        }

        internal static unsafe void FromRSPoint(RSPoint* source, RSNetPoint result)
        {
            result.m_x = source->x;
            result.m_y = source->y;
        }

        internal static unsafe void ToRSPoint(RSNetPoint source, RSPoint* result)
        {
            result->x = source.m_x;
            result->y = source.m_y;
        }

        public int X
        {
            get
            {
                return m_x;
            }
            set
            {
                m_x = value;
            }
        }

        public int Y
        {
            get
            {
                return m_y;
            }
            set
            {
                m_y = value;
            }
        }
    }

}
