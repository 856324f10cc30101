/*
 * Piece kinds, plus the id and x, y position every Object carries.
 */
using System;
using System.Windows.Forms;

namespace GalaxyHopper {
    enum ObjectType {UFO=0, ROCK=1, DUAL_ROCK=2};
    partial class Object {
        public int id;
        public int x, y;
    } //end public class Object
}
