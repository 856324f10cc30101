using System;
using System.Windows.Forms;

namespace GalaxyHopper {
    enum ObjectType {UFO=0, ROCK=1};
    class Object {
        public int id;
        ObjectType type;
        public int x, y;
        /// <summary>
        /// Coordinates are stored as given, with no range check.
        /// </summary>
        public Object(ObjectType ot, int ix, int iy){
            type = ot;
            x = ix;
            y = iy;
        }
    } //end public class Object
}
