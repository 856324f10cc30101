/*
 * Declares small state enums whose first member is zero, the value an unassigned field holds.
 */
using System.Windows.Forms;

namespace GalaxyHopper {
    public enum Status {OFF=0, ON, BLINK};
    enum AnimationState {MOVING_IN=0, MOVING_OUT, IN, OUT};
    enum FadeState {FADING_IN=0, FADING_OUT, IN, OUT};
    enum LevelDoneMode {NONE=0, DONE, NEXT};
    enum SlideDir {NONE=0, LEFT, RIGHT, UP, DOWN};
}
