/*
 * Plain pair of x and z floats with no y component.
 */
namespace MMO
{
    public struct vector2
    {
        public vector2(float _x, float _z)
        {
            x = _x;
            z = _z;
        }

        public float x;
        public float z;
    }
}
