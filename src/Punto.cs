/*
 * Holds a pair of integer X and Y coordinates as a value type.
 */
namespace AstroMatchLite
{

    public struct Punto {

        public int X;
        public int Y;

	    public Punto (int x, int y) {
            X = x;
            Y = y;
        }
    }
}
