/*
 * Supplies hard-coded level layouts and a per-level completion flag kept in a binary save file.
 * getLevel turns a difficulty 0 to 4 and a level 0 to 11 into a new list of Object instances, a
 * UFO followed by rocks, each given two numbers between 0 and 4. The static levelDone grid has the
 * same 5 by 12 shape. loadLevelDone allocates it and fills it from the file, creating the file
 * when it cannot be opened, so it must run before the other flag methods. setLevelDone marks one
 * entry and rewrites the file through saveLevelDone, which writes in the order loadLevelDone
 * reads.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
namespace GalaxyHopper {
    /// <summary>
    /// Holds only static members, so the completion grid is one shared copy for the whole program
    /// and lives as long as the program runs.
    /// </summary>
    static class Levels {
        /// <summary>
        /// Completion flags indexed [difficulty, level], 5 by 12 once loadLevelDone has run. It is
        /// null until then, so getLevelDone, setLevelDone and saveLevelDone would throw a
        /// NullReferenceException if called first. The 5 and 12 match the difficulty and level
        /// counts getLevel handles, and the loops in loadLevelDone and saveLevelDone repeat the
        /// same literals, so changing the number of levels means changing all of them together.
        /// </summary>
        public static bool[,] levelDone;
        /// <summary>
        /// Builds the layout for difficulty diff and level lev with a nested switch. A pair outside
        /// 0..4 and 0..11 matches no case and yields an empty list rather than an error. Each call
        /// constructs new objects, so a caller may move or remove entries without changing what the
        /// next call returns.
        /// </summary>
        public static List<Object> getLevel(int diff, int lev) {
            // Filled in the order of the Add calls below. The UFO is added first in every layout,
            // so it sits at index 0 of any non-empty result.
            List<Object> newLevel = new List<Object>();
            // C# forbids falling through from one section to the next, so every level case ends in
            // break and every difficulty case ends in a break after its inner switch.
            switch (diff){
                // Difficulty 0 runs from the smallest layout, one UFO and one rock, up to one UFO
                // and five rocks at level 10; eight of its twelve levels use four rocks.
                case 0:
                    switch (lev) {
                        // Two objects, the fewest of any layout: getLevel(0, 0) returns a list of
                        // Count 2 whose first entry is the UFO.
                        case 0:
                            // Because System.Object has no constructor taking an ObjectType and
                            // two integers, Object here must name a type declared in the
                            // GalaxyHopper namespace, which C# prefers over the System import.
                            // Every pair of numbers passed in this method stays within 0 to 4.
                            newLevel.Add(new Object(ObjectType.ROCK, 2, 1));
                            newLevel.Add(new Object(ObjectType.UFO, 2, 4));
                            break;
                        case 1:
                            newLevel.Add(new Object(ObjectType.UFO, 2, 1));
                            newLevel.Add(new Object(ObjectType.ROCK, 1, 3));
                            newLevel.Add(new Object(ObjectType.ROCK, 4, 3));
                            break;
                        case 2:
                            newLevel.Add(new Object(ObjectType.UFO, 4, 2));
                            newLevel.Add(new Object(ObjectType.ROCK, 0, 0));
                            newLevel.Add(new Object(ObjectType.ROCK, 2, 1));
                            newLevel.Add(new Object(ObjectType.ROCK, 1, 3));
                            newLevel.Add(new Object(ObjectType.ROCK, 4, 4));
                            break;
                        case 3:
                            newLevel.Add(new Object(ObjectType.UFO, 0, 2));
                            newLevel.Add(new Object(ObjectType.ROCK, 1, 1));
                            newLevel.Add(new Object(ObjectType.ROCK, 3, 1));
                            newLevel.Add(new Object(ObjectType.ROCK, 4, 2));
                            newLevel.Add(new Object(ObjectType.ROCK, 2, 4));
                            break;
                        case 4:
                            newLevel.Add(new Object(ObjectType.UFO, 1, 4));
                            newLevel.Add(new Object(ObjectType.ROCK, 0, 0));
                            newLevel.Add(new Object(ObjectType.ROCK, 4, 0));
                            newLevel.Add(new Object(ObjectType.ROCK, 3, 1));
                            newLevel.Add(new Object(ObjectType.ROCK, 2, 3));
                            break;
                        // Level 5 keeps the UFO start of level 4 at 1, 4 but drops to three rocks,
                        // so consecutive levels can repeat a UFO position with a different rock
                        // set.
                        case 5:
                            newLevel.Add(new Object(ObjectType.UFO, 1, 4));
                            newLevel.Add(new Object(ObjectType.ROCK, 2, 0));
                            newLevel.Add(new Object(ObjectType.ROCK, 2, 4));
                            newLevel.Add(new Object(ObjectType.ROCK, 4, 4));
                            break;
                        case 6:
                            newLevel.Add(new Object(ObjectType.UFO, 3, 1));
                            newLevel.Add(new Object(ObjectType.ROCK, 1, 0));
                            newLevel.Add(new Object(ObjectType.ROCK, 0, 3));
                            newLevel.Add(new Object(ObjectType.ROCK, 3, 3));
                            newLevel.Add(new Object(ObjectType.ROCK, 1, 4));
                            break;
                        case 7:
                            newLevel.Add(new Object(ObjectType.UFO, 4, 4));
                            newLevel.Add(new Object(ObjectType.ROCK, 4, 2));
                            newLevel.Add(new Object(ObjectType.ROCK, 4, 3));
                            newLevel.Add(new Object(ObjectType.ROCK, 2, 1));
                            newLevel.Add(new Object(ObjectType.ROCK, 1, 3));
                            break;
                        case 8:
                            newLevel.Add(new Object(ObjectType.UFO, 1, 3));
                            newLevel.Add(new Object(ObjectType.ROCK, 0, 1));
                            newLevel.Add(new Object(ObjectType.ROCK, 0, 2));
                            newLevel.Add(new Object(ObjectType.ROCK, 3, 0));
                            newLevel.Add(new Object(ObjectType.ROCK, 3, 3));
                            break;
                        case 9:
                            newLevel.Add(new Object(ObjectType.UFO, 2, 4));
                            newLevel.Add(new Object(ObjectType.ROCK, 0, 1));
                            newLevel.Add(new Object(ObjectType.ROCK, 0, 4));
                            newLevel.Add(new Object(ObjectType.ROCK, 1, 1));
                            newLevel.Add(new Object(ObjectType.ROCK, 4, 2));
                            break;
                        // The largest layout in difficulty 0, tied with the largest anywhere: six
                        // objects, the UFO plus five rocks.
                        case 10:
                            newLevel.Add(new Object(ObjectType.UFO, 0, 3));
                            newLevel.Add(new Object(ObjectType.ROCK, 1, 0));
                            newLevel.Add(new Object(ObjectType.ROCK, 1, 3));
                            newLevel.Add(new Object(ObjectType.ROCK, 1, 4));
                            newLevel.Add(new Object(ObjectType.ROCK, 3, 3));
                            newLevel.Add(new Object(ObjectType.ROCK, 4, 1));
                            break;
                        case 11:
                            newLevel.Add(new Object(ObjectType.UFO, 3, 0));
                            newLevel.Add(new Object(ObjectType.ROCK, 1, 0));
                            newLevel.Add(new Object(ObjectType.ROCK, 1, 3));
                            newLevel.Add(new Object(ObjectType.ROCK, 2, 4));
                            newLevel.Add(new Object(ObjectType.ROCK, 3, 4));
                            break;
                    } //end switch(lev)
                    // Required after the inner switch. It ends the difficulty-0 section, and
                    // control then reaches the return with only this section's objects added.
                    break;
                // Difficulty 1 never drops below three rocks (level 6) and reaches five rocks at
                // levels 3, 4, 7 and 9.
                case 1:
                    switch (lev) {
                        case 0:
                            newLevel.Add(new Object(ObjectType.UFO, 3, 3));
                            newLevel.Add(new Object(ObjectType.ROCK, 3, 0));
                            newLevel.Add(new Object(ObjectType.ROCK, 1, 1));
                            newLevel.Add(new Object(ObjectType.ROCK, 1, 3));
                            newLevel.Add(new Object(ObjectType.ROCK, 4, 4));
                            break;
                        case 1:
                            newLevel.Add(new Object(ObjectType.UFO, 2, 1));
                            newLevel.Add(new Object(ObjectType.ROCK, 1, 0));
                            newLevel.Add(new Object(ObjectType.ROCK, 1, 3));
                            newLevel.Add(new Object(ObjectType.ROCK, 2, 4));
                            newLevel.Add(new Object(ObjectType.ROCK, 4, 2));
                            break;
                        case 2:
                            newLevel.Add(new Object(ObjectType.UFO, 2, 3));
                            newLevel.Add(new Object(ObjectType.ROCK, 2, 0));
                            newLevel.Add(new Object(ObjectType.ROCK, 1, 1));
                            newLevel.Add(new Object(ObjectType.ROCK, 0, 3));
                            newLevel.Add(new Object(ObjectType.ROCK, 4, 2));
                            break;
                        // Six objects, tying difficulty 0 level 10 for the largest layout.
                        case 3:
                            newLevel.Add(new Object(ObjectType.UFO, 0, 4));
                            newLevel.Add(new Object(ObjectType.ROCK, 0, 0));
                            newLevel.Add(new Object(ObjectType.ROCK, 3, 1));
                            newLevel.Add(new Object(ObjectType.ROCK, 1, 2));
                            newLevel.Add(new Object(ObjectType.ROCK, 2, 4));
                            newLevel.Add(new Object(ObjectType.ROCK, 4, 3));
                            break;
                        case 4:
                            newLevel.Add(new Object(ObjectType.UFO, 3, 1));
                            newLevel.Add(new Object(ObjectType.ROCK, 0, 0));
                            newLevel.Add(new Object(ObjectType.ROCK, 0, 4));
                            newLevel.Add(new Object(ObjectType.ROCK, 1, 3));
                            newLevel.Add(new Object(ObjectType.ROCK, 2, 4));
                            newLevel.Add(new Object(ObjectType.ROCK, 3, 3));
                            break;
                        case 5:
                            newLevel.Add(new Object(ObjectType.UFO, 2, 0));
                            newLevel.Add(new Object(ObjectType.ROCK, 0, 1));
                            newLevel.Add(new Object(ObjectType.ROCK, 1, 3));
                            newLevel.Add(new Object(ObjectType.ROCK, 2, 2));
                            newLevel.Add(new Object(ObjectType.ROCK, 4, 2));
                            break;
                        // Four objects in total, the smallest layout of difficulty 1.
                        case 6:
                            newLevel.Add(new Object(ObjectType.UFO, 1, 1));
                            newLevel.Add(new Object(ObjectType.ROCK, 3, 0));
                            newLevel.Add(new Object(ObjectType.ROCK, 0, 3));
                            newLevel.Add(new Object(ObjectType.ROCK, 3, 3));
                            break;
                        case 7:
                            newLevel.Add(new Object(ObjectType.UFO, 2, 1));
                            newLevel.Add(new Object(ObjectType.ROCK, 3, 0));
                            newLevel.Add(new Object(ObjectType.ROCK, 1, 2));
                            newLevel.Add(new Object(ObjectType.ROCK, 4, 2));
                            newLevel.Add(new Object(ObjectType.ROCK, 0, 4));
                            newLevel.Add(new Object(ObjectType.ROCK, 3, 4));
                            break;
                        case 8:
                            newLevel.Add(new Object(ObjectType.UFO, 4, 4));
                            newLevel.Add(new Object(ObjectType.ROCK, 1, 1));
                            newLevel.Add(new Object(ObjectType.ROCK, 0, 3));
                            newLevel.Add(new Object(ObjectType.ROCK, 3, 3));
                            newLevel.Add(new Object(ObjectType.ROCK, 4, 2));
                            break;
                        case 9:
                            // The UFO starts at 0, 0 here, the same position it takes in
                            // difficulty 4 level 9.
                            newLevel.Add(new Object(ObjectType.UFO, 0, 0));
                            newLevel.Add(new Object(ObjectType.ROCK, 1, 1));
                            newLevel.Add(new Object(ObjectType.ROCK, 3, 1));
                            newLevel.Add(new Object(ObjectType.ROCK, 4, 0));
                            newLevel.Add(new Object(ObjectType.ROCK, 0, 4));
                            newLevel.Add(new Object(ObjectType.ROCK, 3, 4));
                            break;
                        case 10:
                            newLevel.Add(new Object(ObjectType.UFO, 2, 3));
                            newLevel.Add(new Object(ObjectType.ROCK, 3, 0));
                            newLevel.Add(new Object(ObjectType.ROCK, 1, 1));
                            newLevel.Add(new Object(ObjectType.ROCK, 1, 4));
                            newLevel.Add(new Object(ObjectType.ROCK, 4, 3));
                            break;
                        case 11:
                            newLevel.Add(new Object(ObjectType.UFO, 0, 1));
                            newLevel.Add(new Object(ObjectType.ROCK, 2, 1));
                            newLevel.Add(new Object(ObjectType.ROCK, 4, 1));
                            newLevel.Add(new Object(ObjectType.ROCK, 1, 3));
                            newLevel.Add(new Object(ObjectType.ROCK, 4, 3));
                            break;
                    } //end switch(lev)
                    break;
                // Difficulty 2 keeps every layout at four or five rocks; levels 1, 4, 5 and 7 have
                // five.
                case 2:
                    switch (lev) {
                        case 0:
                            newLevel.Add(new Object(ObjectType.UFO, 3, 1));
                            newLevel.Add(new Object(ObjectType.ROCK, 1, 1));
                            newLevel.Add(new Object(ObjectType.ROCK, 4, 2));
                            newLevel.Add(new Object(ObjectType.ROCK, 1, 3));
                            newLevel.Add(new Object(ObjectType.ROCK, 2, 4));
                            break;
                        // Starts the UFO at 3, 1 as level 0 does and keeps only its rock at 1, 1;
                        // the other four rocks are at new positions.
                        case 1:
                            newLevel.Add(new Object(ObjectType.UFO, 3, 1));
                            newLevel.Add(new Object(ObjectType.ROCK, 3, 0));
                            newLevel.Add(new Object(ObjectType.ROCK, 1, 1));
                            newLevel.Add(new Object(ObjectType.ROCK, 0, 2));
                            newLevel.Add(new Object(ObjectType.ROCK, 1, 4));
                            newLevel.Add(new Object(ObjectType.ROCK, 4, 3));
                            break;
                        case 2:
                            // Rocks need not be listed in any sorted order: here 3, 1 comes before
                            // 0, 0. Only the UFO's first place in the list is consistent across
                            // layouts.
                            newLevel.Add(new Object(ObjectType.UFO, 3, 2));
                            newLevel.Add(new Object(ObjectType.ROCK, 3, 1));
                            newLevel.Add(new Object(ObjectType.ROCK, 0, 0));
                            newLevel.Add(new Object(ObjectType.ROCK, 0, 2));
                            newLevel.Add(new Object(ObjectType.ROCK, 2, 4));
                            break;
                        case 3:
                            newLevel.Add(new Object(ObjectType.UFO, 4, 1));
                            newLevel.Add(new Object(ObjectType.ROCK, 2, 1));
                            newLevel.Add(new Object(ObjectType.ROCK, 1, 2));
                            newLevel.Add(new Object(ObjectType.ROCK, 0, 4));
                            newLevel.Add(new Object(ObjectType.ROCK, 4, 4));
                            break;
                        case 4:
                            newLevel.Add(new Object(ObjectType.UFO, 4, 0));
                            newLevel.Add(new Object(ObjectType.ROCK, 0, 0));
                            newLevel.Add(new Object(ObjectType.ROCK, 0, 4));
                            newLevel.Add(new Object(ObjectType.ROCK, 1, 2));
                            newLevel.Add(new Object(ObjectType.ROCK, 2, 3));
                            newLevel.Add(new Object(ObjectType.ROCK, 4, 2));
                            break;
                        case 5:
                            newLevel.Add(new Object(ObjectType.UFO, 0, 1));
                            newLevel.Add(new Object(ObjectType.ROCK, 1, 0));
                            newLevel.Add(new Object(ObjectType.ROCK, 4, 1));
                            newLevel.Add(new Object(ObjectType.ROCK, 3, 2));
                            newLevel.Add(new Object(ObjectType.ROCK, 0, 4));
                            newLevel.Add(new Object(ObjectType.ROCK, 3, 4));
                            break;
                        case 6:
                            newLevel.Add(new Object(ObjectType.UFO, 0, 2));
                            newLevel.Add(new Object(ObjectType.ROCK, 1, 0));
                            newLevel.Add(new Object(ObjectType.ROCK, 0, 4));
                            newLevel.Add(new Object(ObjectType.ROCK, 3, 4));
                            newLevel.Add(new Object(ObjectType.ROCK, 4, 2));
                            break;
                        case 7:
                            newLevel.Add(new Object(ObjectType.UFO, 2, 1));
                            newLevel.Add(new Object(ObjectType.ROCK, 2, 2));
                            newLevel.Add(new Object(ObjectType.ROCK, 0, 2));
                            newLevel.Add(new Object(ObjectType.ROCK, 0, 4));
                            newLevel.Add(new Object(ObjectType.ROCK, 4, 1));
                            newLevel.Add(new Object(ObjectType.ROCK, 4, 3));
                            break;
                        case 8:
                            newLevel.Add(new Object(ObjectType.UFO, 1, 3));
                            newLevel.Add(new Object(ObjectType.ROCK, 1, 0));
                            newLevel.Add(new Object(ObjectType.ROCK, 3, 0));
                            newLevel.Add(new Object(ObjectType.ROCK, 3, 2));
                            newLevel.Add(new Object(ObjectType.ROCK, 2, 4));
                            break;
                        case 9:
                            newLevel.Add(new Object(ObjectType.UFO, 1, 1));
                            newLevel.Add(new Object(ObjectType.ROCK, 3, 0));
                            newLevel.Add(new Object(ObjectType.ROCK, 3, 2));
                            newLevel.Add(new Object(ObjectType.ROCK, 3, 4));
                            newLevel.Add(new Object(ObjectType.ROCK, 1, 4));
                            break;
                        case 10:
                            newLevel.Add(new Object(ObjectType.UFO, 0, 3));
                            newLevel.Add(new Object(ObjectType.ROCK, 0, 1));
                            newLevel.Add(new Object(ObjectType.ROCK, 0, 4));
                            newLevel.Add(new Object(ObjectType.ROCK, 3, 0));
                            newLevel.Add(new Object(ObjectType.ROCK, 4, 3));
                            break;
                        // Starts the UFO at 1, 1 as level 9 does; the only rock the two layouts
                        // share is 3, 4.
                        case 11:
                            newLevel.Add(new Object(ObjectType.UFO, 1, 1));
                            newLevel.Add(new Object(ObjectType.ROCK, 0, 0));
                            newLevel.Add(new Object(ObjectType.ROCK, 3, 1));
                            newLevel.Add(new Object(ObjectType.ROCK, 0, 4));
                            newLevel.Add(new Object(ObjectType.ROCK, 3, 4));
                            break;
                    } //end switch(lev)
                    break;
                // Difficulty 3 is the densest block: nine of its twelve levels use five rocks, and
                // levels 1, 2 and 5 use four.
                case 3:
                    switch (lev) {
                        case 0:
                            newLevel.Add(new Object(ObjectType.UFO, 2, 0));
                            newLevel.Add(new Object(ObjectType.ROCK, 2, 1));
                            newLevel.Add(new Object(ObjectType.ROCK, 2, 2));
                            newLevel.Add(new Object(ObjectType.ROCK, 0, 3));
                            newLevel.Add(new Object(ObjectType.ROCK, 4, 2));
                            newLevel.Add(new Object(ObjectType.ROCK, 3, 4));
                            break;
                        case 1:
                            newLevel.Add(new Object(ObjectType.UFO, 1, 0));
                            newLevel.Add(new Object(ObjectType.ROCK, 3, 0));
                            newLevel.Add(new Object(ObjectType.ROCK, 0, 1));
                            newLevel.Add(new Object(ObjectType.ROCK, 3, 3));
                            newLevel.Add(new Object(ObjectType.ROCK, 1, 4));
                            break;
                        case 2:
                            newLevel.Add(new Object(ObjectType.UFO, 3, 4));
                            newLevel.Add(new Object(ObjectType.ROCK, 0, 0));
                            newLevel.Add(new Object(ObjectType.ROCK, 0, 2));
                            newLevel.Add(new Object(ObjectType.ROCK, 0, 4));
                            newLevel.Add(new Object(ObjectType.ROCK, 3, 1));
                            break;
                        case 3:
                            newLevel.Add(new Object(ObjectType.UFO, 0, 2));
                            newLevel.Add(new Object(ObjectType.ROCK, 0, 0));
                            newLevel.Add(new Object(ObjectType.ROCK, 3, 0));
                            newLevel.Add(new Object(ObjectType.ROCK, 4, 2));
                            newLevel.Add(new Object(ObjectType.ROCK, 1, 4));
                            newLevel.Add(new Object(ObjectType.ROCK, 3, 4));
                            break;
                        case 4:
                            newLevel.Add(new Object(ObjectType.UFO, 1, 1));
                            newLevel.Add(new Object(ObjectType.ROCK, 1, 0));
                            newLevel.Add(new Object(ObjectType.ROCK, 3, 0));
                            newLevel.Add(new Object(ObjectType.ROCK, 0, 2));
                            newLevel.Add(new Object(ObjectType.ROCK, 1, 4));
                            newLevel.Add(new Object(ObjectType.ROCK, 3, 3));
                            break;
                        case 5:
                            newLevel.Add(new Object(ObjectType.UFO, 1, 0));
                            newLevel.Add(new Object(ObjectType.ROCK, 0, 2));
                            newLevel.Add(new Object(ObjectType.ROCK, 0, 4));
                            newLevel.Add(new Object(ObjectType.ROCK, 4, 2));
                            newLevel.Add(new Object(ObjectType.ROCK, 3, 4));
                            break;
                        case 6:
                            newLevel.Add(new Object(ObjectType.UFO, 3, 0));
                            newLevel.Add(new Object(ObjectType.ROCK, 2, 0));
                            newLevel.Add(new Object(ObjectType.ROCK, 0, 1));
                            newLevel.Add(new Object(ObjectType.ROCK, 0, 4));
                            newLevel.Add(new Object(ObjectType.ROCK, 3, 4));
                            newLevel.Add(new Object(ObjectType.ROCK, 4, 3));
                            break;
                        case 7:
                            newLevel.Add(new Object(ObjectType.UFO, 3, 1));
                            newLevel.Add(new Object(ObjectType.ROCK, 3, 0));
                            newLevel.Add(new Object(ObjectType.ROCK, 1, 1));
                            newLevel.Add(new Object(ObjectType.ROCK, 0, 2));
                            newLevel.Add(new Object(ObjectType.ROCK, 2, 4));
                            newLevel.Add(new Object(ObjectType.ROCK, 4, 2));
                            break;
                        case 8:
                            newLevel.Add(new Object(ObjectType.UFO, 2, 1));
                            newLevel.Add(new Object(ObjectType.ROCK, 0, 0));
                            newLevel.Add(new Object(ObjectType.ROCK, 0, 2));
                            newLevel.Add(new Object(ObjectType.ROCK, 1, 4));
                            newLevel.Add(new Object(ObjectType.ROCK, 4, 0));
                            newLevel.Add(new Object(ObjectType.ROCK, 4, 2));
                            break;
                        // Shares the UFO position 2, 1 and the rocks at 0, 0 and 4, 2 with level 8
                        // but moves the other three rocks, so the two layouts differ.
                        case 9:
                            newLevel.Add(new Object(ObjectType.UFO, 2, 1));
                            newLevel.Add(new Object(ObjectType.ROCK, 0, 0));
                            newLevel.Add(new Object(ObjectType.ROCK, 2, 2));
                            newLevel.Add(new Object(ObjectType.ROCK, 0, 4));
                            newLevel.Add(new Object(ObjectType.ROCK, 4, 2));
                            newLevel.Add(new Object(ObjectType.ROCK, 4, 4));
                            break;
                        case 10:
                            newLevel.Add(new Object(ObjectType.UFO, 2, 0));
                            newLevel.Add(new Object(ObjectType.ROCK, 1, 1));
                            newLevel.Add(new Object(ObjectType.ROCK, 0, 2));
                            newLevel.Add(new Object(ObjectType.ROCK, 2, 4));
                            newLevel.Add(new Object(ObjectType.ROCK, 4, 1));
                            newLevel.Add(new Object(ObjectType.ROCK, 4, 3));
                            break;
                        case 11:
                            newLevel.Add(new Object(ObjectType.UFO, 4, 2));
                            newLevel.Add(new Object(ObjectType.ROCK, 1, 0));
                            newLevel.Add(new Object(ObjectType.ROCK, 3, 0));
                            newLevel.Add(new Object(ObjectType.ROCK, 0, 2));
                            newLevel.Add(new Object(ObjectType.ROCK, 1, 4));
                            newLevel.Add(new Object(ObjectType.ROCK, 3, 4));
                            break;
                    } //end switch(lev)
                    break;
                // Difficulty 4 alternates between four and five rocks over levels 0 to 5, and
                // levels 10 and 11 both use four.
                case 4:
                    switch (lev) {
                        case 0:
                            newLevel.Add(new Object(ObjectType.UFO, 3, 3));
                            newLevel.Add(new Object(ObjectType.ROCK, 0, 0));
                            newLevel.Add(new Object(ObjectType.ROCK, 3, 0));
                            newLevel.Add(new Object(ObjectType.ROCK, 4, 0));
                            newLevel.Add(new Object(ObjectType.ROCK, 0, 3));
                            break;
                        case 1:
                            newLevel.Add(new Object(ObjectType.UFO, 2, 1));
                            newLevel.Add(new Object(ObjectType.ROCK, 1, 0));
                            newLevel.Add(new Object(ObjectType.ROCK, 0, 3));
                            newLevel.Add(new Object(ObjectType.ROCK, 2, 4));
                            newLevel.Add(new Object(ObjectType.ROCK, 4, 2));
                            newLevel.Add(new Object(ObjectType.ROCK, 4, 3));
                            break;
                        case 2:
                            newLevel.Add(new Object(ObjectType.UFO, 4, 1));
                            newLevel.Add(new Object(ObjectType.ROCK, 0, 1));
                            newLevel.Add(new Object(ObjectType.ROCK, 0, 3));
                            newLevel.Add(new Object(ObjectType.ROCK, 1, 4));
                            newLevel.Add(new Object(ObjectType.ROCK, 4, 3));
                            break;
                        case 3:
                            newLevel.Add(new Object(ObjectType.UFO, 0, 1));
                            newLevel.Add(new Object(ObjectType.ROCK, 2, 0));
                            newLevel.Add(new Object(ObjectType.ROCK, 4, 0));
                            newLevel.Add(new Object(ObjectType.ROCK, 0, 4));
                            newLevel.Add(new Object(ObjectType.ROCK, 1, 3));
                            newLevel.Add(new Object(ObjectType.ROCK, 4, 4));
                            break;
                        case 4:
                            newLevel.Add(new Object(ObjectType.UFO, 1, 4));
                            newLevel.Add(new Object(ObjectType.ROCK, 1, 0));
                            newLevel.Add(new Object(ObjectType.ROCK, 0, 3));
                            newLevel.Add(new Object(ObjectType.ROCK, 4, 1));
                            newLevel.Add(new Object(ObjectType.ROCK, 4, 3));
                            break;
                        case 5:
                            newLevel.Add(new Object(ObjectType.UFO, 1, 0));
                            newLevel.Add(new Object(ObjectType.ROCK, 4, 0));
                            newLevel.Add(new Object(ObjectType.ROCK, 3, 1));
                            newLevel.Add(new Object(ObjectType.ROCK, 0, 4));
                            newLevel.Add(new Object(ObjectType.ROCK, 3, 4));
                            newLevel.Add(new Object(ObjectType.ROCK, 4, 3));
                            break;
                        case 6:
                            newLevel.Add(new Object(ObjectType.UFO, 2, 0));
                            newLevel.Add(new Object(ObjectType.ROCK, 0, 0));
                            newLevel.Add(new Object(ObjectType.ROCK, 0, 2));
                            newLevel.Add(new Object(ObjectType.ROCK, 4, 1));
                            newLevel.Add(new Object(ObjectType.ROCK, 2, 2));
                            newLevel.Add(new Object(ObjectType.ROCK, 3, 4));
                            break;
                        case 7:
                            newLevel.Add(new Object(ObjectType.UFO, 4, 1));
                            newLevel.Add(new Object(ObjectType.ROCK, 0, 1));
                            newLevel.Add(new Object(ObjectType.ROCK, 1, 2));
                            newLevel.Add(new Object(ObjectType.ROCK, 2, 0));
                            newLevel.Add(new Object(ObjectType.ROCK, 0, 4));
                            newLevel.Add(new Object(ObjectType.ROCK, 4, 4));
                            break;
                        case 8:
                            newLevel.Add(new Object(ObjectType.UFO, 0, 4));
                            newLevel.Add(new Object(ObjectType.ROCK, 0, 2));
                            newLevel.Add(new Object(ObjectType.ROCK, 1, 3));
                            newLevel.Add(new Object(ObjectType.ROCK, 3, 0));
                            newLevel.Add(new Object(ObjectType.ROCK, 4, 3));
                            break;
                        case 9:
                            // UFO at 0, 0, matching difficulty 1 level 9, though the only rock
                            // common to both layouts is 3, 4.
                            newLevel.Add(new Object(ObjectType.UFO, 0, 0));
                            newLevel.Add(new Object(ObjectType.ROCK, 2, 0));
                            newLevel.Add(new Object(ObjectType.ROCK, 0, 3));
                            newLevel.Add(new Object(ObjectType.ROCK, 1, 4));
                            newLevel.Add(new Object(ObjectType.ROCK, 3, 4));
                            newLevel.Add(new Object(ObjectType.ROCK, 4, 3));
                            break;
                        case 10:
                            newLevel.Add(new Object(ObjectType.UFO, 4, 4));
                            newLevel.Add(new Object(ObjectType.ROCK, 2, 0));
                            newLevel.Add(new Object(ObjectType.ROCK, 0, 3));
                            newLevel.Add(new Object(ObjectType.ROCK, 4, 3));
                            newLevel.Add(new Object(ObjectType.ROCK, 3, 4));
                            break;
                        // Closes the table with the UFO at 1, 1 and four rocks; getLevel(4, 11) is
                        // the last pair that returns a non-empty list.
                        case 11:
                            newLevel.Add(new Object(ObjectType.UFO, 1, 1));
                            newLevel.Add(new Object(ObjectType.ROCK, 2, 0));
                            newLevel.Add(new Object(ObjectType.ROCK, 4, 0));
                            newLevel.Add(new Object(ObjectType.ROCK, 1, 4));
                            newLevel.Add(new Object(ObjectType.ROCK, 4, 4));
                            break;
                    } //end switch(lev)
                    // Ends the last difficulty section. Any diff outside 0..4 skips every section
                    // and reaches the return with the list still empty.
                    break;
            }// end switch(diff)
            // The list is handed over as built and getLevel keeps no reference to it, so the
            // caller owns it.
            return newLevel;
        }
        /// <summary>
        /// Rebuilds levelDone from the save file, creating the file with all levels unfinished when
        /// it cannot be opened. It replaces the array on each call, so entries written straight
        /// into levelDone without a save are lost on a second call.
        /// </summary>
        public static void loadLevelDone() {
            // A new bool array starts all false, which is also the value any slot keeps if the
            // file ends before that slot is read.
            levelDone = new bool[5,12];
            // Rooted path without a drive letter. saveLevelDone declares the same string
            // separately, so both must change together or the game would read one file and write
            // another.
            const string path = "\\Windows\\GalaxyHopperSave.bin";  // initial save location
            // Assigned in either the try or the catch, so it is definitely assigned before the
            // reader wraps it.
            FileStream file;
            // d and l serve only the reset loops in the catch block; the read loop below declares
            // its own i and j.
            int d, l;
            // Any exception from opening, not only a missing file, falls into the catch and leads
            // to saveLevelDone, whose FileMode.Create truncates any existing file to all-false
            // flags.
            try
            {
                // open it for reading
                file = new FileStream(path, System.IO.FileMode.Open);
            }
            catch (System.Exception)
            {
                // it doesn't exist so initialize levelDone
                for (d=0; d < 5; d++)
                    for (l=0; l<12; l++)
                        levelDone[d,l] = false;
                // Must run after levelDone is allocated above, because saveLevelDone reads all 60
                // entries. It writes 60 false bytes, and if it throws, the exception leaves
                // loadLevelDone uncaught.
                saveLevelDone();		// create the file
                // Reopens the file just written. A failure at this point is not caught and
                // propagates to the caller.
                file = new FileStream(path, System.IO.FileMode.Open);    // open it
            }
            // BinaryReader.ReadBoolean takes one byte per flag and treats any nonzero byte as
            // true, matching the one-byte values BinaryWriter.Write(bool) produces in
            // saveLevelDone.
            BinaryReader reader = new BinaryReader(file);
            // The whole read loop sits in one try, so a short file stops it at the first missing
            // byte and keeps every flag read before that point. For example, a 30-byte file fills
            // difficulties 0 and 1 (24 bytes) plus difficulty 2 levels 0 to 5, and the remaining
            // 30 flags stay false. Bytes past the sixtieth are never read.
            try
            {
                // Reads difficulty-outer, level-inner, the same order saveLevelDone writes, so
                // byte n holds levelDone[n / 12, n % 12]; byte 13 is difficulty 1, level 1.
                for (int i = 0; i < 5; i++)
                    for (int j = 0; j < 12; j++)
                        levelDone[i,j] = reader.ReadBoolean();
            }
            catch
            {
                // end of file reached
            }
            // Closing the BinaryReader also closes the FileStream it wraps, so the following Close
            // has nothing further to release.
            reader.Close();
            file.Close();
        }
        /// <summary>
        /// Writes all 60 flags to the save file, replacing its previous contents. It dereferences
        /// levelDone, so it must follow the allocation at the start of loadLevelDone;
        /// loadLevelDone's own call comes after that allocation.
        /// </summary>
        public static void saveLevelDone()
        {
            // Must equal the path in loadLevelDone, which reads back what this writes.
            const string path = "\\Windows\\GalaxyHopperSave.bin";  // initial save location
            // FileMode.Create makes a new file or truncates an existing one, so once the loop
            // completes the file holds exactly these 60 bytes and nothing from an older, longer
            // file.
            FileStream file = new FileStream(path, System.IO.FileMode.Create);
            // BinaryWriter.Write(bool) emits one byte per flag, 1 for true and 0 for false.
            BinaryWriter writer = new BinaryWriter(file);
            // Same difficulty-outer, level-inner order as the reader, so level 3 of difficulty 2
            // lands at byte 2 * 12 + 3 = 27.
            for (int i = 0; i < 5; i++)
                for (int j = 0; j < 12; j++)
                    writer.Write(levelDone[i,j]);
            // Closing the writer flushes any buffered bytes into the file and closes the stream
            // beneath it; both Close calls are skipped if the write loop throws.
            writer.Close();
            // After the writer's Close, this call finds the stream already closed.
            file.Close();
        }
        /// <summary>
        /// Plain lookup with no bounds check of its own. A diff outside 0..4 or a lev outside 0..11
        /// raises IndexOutOfRangeException, and a call before loadLevelDone raises
        /// NullReferenceException.
        /// </summary>
        public static bool getLevelDone(int diff, int lev) {
            return levelDone[diff,lev];
        }
        /// <summary>
        /// Marks one level finished and saves at once, so progress is on disk before any later step
        /// of the program runs. Each call rewrites all 60 bytes, and calling it for a level already
        /// marked still rewrites the file with unchanged contents.
        /// </summary>
        public static void setLevelDone(int diff, int lev) { 
            // The array checks the index before saveLevelDone runs, so an out-of-range pair throws
            // without touching the file.
            levelDone[diff,lev] = true; 
            // Runs after the flag is set so the file reflects it; reversing the two lines would
            // save the old value.
            saveLevelDone(); 
        }

    }
}
