/*
 * Converts between two-int grid coordinates and Unity vectors, putting the second int on the z
 * axis for 3D positions, and rolls a percentage chance.
 */
using UnityEngine;
using System;

namespace Dranetra {
    public static class vTools {
        public static Vector2 IntV2(int[] Array) {
            return new Vector2(Array[0], Array[1]);
        }
        public static int[] V2Int(Vector2 Vector) {
            // Casting truncates toward zero, so (2.7, -1.5) becomes [2, -1].
            return new int[] { ((int)Vector.x), ((int)Vector.y) };
        }
        public static Vector3 Int2V3(int[] Array) {
            Vector2 V2 = IntV2(Array);
            return new Vector3(V2.x, 0, V2.y);
        }
        public static int[] V3Int2(Vector3 Vector) {
            return new int[] { ((int)Vector.x), ((int)Vector.z) };
        }
        public static bool Chance(float Chance) {
            // Chance is a percentage; 25 succeeds for rolls from 0 to 25.
            if (UnityEngine.Random.Range(0f, 100f) <= Chance) {
                return true;
            }
            return false;
        }
    }
}
