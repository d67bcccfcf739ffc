/*
 * Static helpers for an action shooter: pushing a reflected direction away from the axes, time
 * formatting, checking whether a touch is over UI, pulling a number from text, rect and transform
 * utilities, array copies that leave the input array unchanged, and projecting points onto lines.
 * The methods keep no state and do not depend on each other, so callers can use them in any order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace CyneVik.ActionShooter
{
    public static class Utils
    {
        /// <summary>
        /// Turns the vector into an angle in degrees, shifted by 180 from Atan2's -180..180 into
        /// 0..360. Any angle within offset degrees of 0/360, 90, 180 or 270 is pushed to the nearer
        /// edge of that band, and the result is a unit vector in the XY plane. Example with offset
        /// 10: (1, 0.05) gives about 2.9, plus 180 is 182.9, which lies inside (170, 190) and above
        /// 180, so it becomes 190 and ends as 10 degrees.
        /// </summary>
        public static Vector3 GetReflectVectorOffset(Vector3 reflectVector, float offset)
        {
            float deg = (Mathf.Atan2(reflectVector.y, reflectVector.x) * 180f) / Mathf.PI;
            deg += 180f;

            var shotLine1 = new Vector2(0 + offset, 360 - offset);
            var shotLine2 = new Vector2(90 - offset, 90 + offset);
            var shotLine3 = new Vector2(180 - offset, 180 + offset);
            var shotLine4 = new Vector2(270 - offset, 270 + offset);

            if (deg < shotLine1.x)
                deg = shotLine1.x;
            else if (deg > shotLine2.x && deg < shotLine2.y)
                deg = deg <= 90 ? shotLine2.x : shotLine2.y;
            else if (deg > shotLine3.x && deg < shotLine3.y)
                deg = deg <= 180 ? shotLine3.x : shotLine3.y;
            else if (deg > shotLine4.x && deg < shotLine4.y)
                deg = deg <= 270 ? shotLine4.x : shotLine4.y;
            else if (deg > shotLine1.y)
                deg = shotLine1.y;

            // Undoes the +180 shift so the angle is back in the range Atan2 produced.
            deg -= 180f;

            // calculate radiant
            Vector3 convertedVector = new Vector3(Mathf.Cos(Mathf.Deg2Rad * deg), Mathf.Sin(Mathf.Deg2Rad * deg), 0);

            return convertedVector;
        }

        /// <summary>
        /// Whole minutes and whole seconds, each padded to two digits: 125.7 gives minutes 2 and
        /// seconds floor(5.7) = 5, so "02:05".
        /// </summary>
        public static string FormatTime(float time)
        {
            float minutes = Mathf.Floor(time / 60);
            float seconds = Mathf.Floor(time - minutes * 60);

            StringBuilder result = new StringBuilder();
            result.AppendFormat("{0:00}:{1:00}", minutes, seconds);

            return result.ToString();
        }

        /// <summary>
        /// Looks only at the first touch, by its fingerId, and returns true when that touch is not
        /// over an EventSystem UI object.
        /// </summary>
        public static bool IsNotUIClick()
        {
            bool isNotUiClick = !EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId);

            return isNotUiClick;
        }

        /// <summary>
        /// Takes the first run of digits, so "Level12b3" gives 12. Returns 0 when there are no
        /// digits or when the run is too long for an Int32.
        /// </summary>
        public static int ExtractNumber(string text)
        {
            //get a number out of string
            Match match = Regex.Match(text, @"(\d+)");

            if (match == null)
                return 0;

            int number;

            if (!Int32.TryParse(match.Value, out number))
                return 0;

            return number;
        }

        /// <summary>
        /// The position is corner 0 of the world corners, and the size is the local rect size
        /// multiplied by the scale passed in. Any rotation, or parent scale not included in scale,
        /// does not affect the size.
        /// </summary>
        public static Rect GetWorldRect(RectTransform rt, Vector2 scale)
        {
            // Convert the rectangle to world corners and grab the bottom left
            Vector3[] corners = new Vector3[4];
            rt.GetWorldCorners(corners);
            Vector3 topLeft = corners[0];

            Vector2 sizeDelta = new Vector2(scale.x * rt.rect.size.x, scale.y * rt.rect.size.y);

            return new Rect(topLeft, sizeDelta);
        }

        public static void ClearTransform(this Transform parentTransform)
        {
            // The children are copied to a list first because DestroyImmediate removes each child
            // from the hierarchy at once, which would disturb enumeration over the live transform.
            var toDestroy = parentTransform.Cast<Transform>().ToList();
            foreach (var child in toDestroy)
            {
                GameObject.DestroyImmediate(child.gameObject);
            }
        }

        /// <summary>
        /// indexTo is exclusive, so Slice(arr, 2, 5) copies elements 2, 3 and 4. Equal indexes give
        /// an empty array, and Array.Copy throws if the range runs past the end of arr.
        /// </summary>
        public static T[] Slice<T>(T[] arr, int indexFrom, int indexTo)
        {
            if (indexFrom > indexTo)
            {
                throw new ArgumentOutOfRangeException("indexFrom is bigger than indexTo!");
            }

            int length = indexTo - indexFrom;
            T[] result = new T[length];
            Array.Copy(arr, indexFrom, result, 0, length);

            return result;
        }

        /// <summary>
        /// Writes one text line per y index, listing grid[x, y] for every x with a trailing comma,
        /// and logs it all in one message. Dimension 0 is read as columns and dimension 1 as rows.
        /// </summary>
        public static void DebugOutputGrid<T>(T[,] grid)
        {
            string debugText = string.Empty;

            //print from top to bottom
            for (int y = 0; y < grid.GetLength(1); y++)
            {
                //first row
                for (int x = 0; x < grid.GetLength(0); x++)
                {
                    debugText += grid[x, y] + ",";
                }

                debugText += "\n";
            }

            Debug.Log(debugText);
        }

        /// <summary>
        /// Builds a new array one element shorter: it copies the part before idx, then moves the
        /// part after idx down by one. Example: [a,b,c,d] with idx 1 copies [a], then c and d into
        /// slots 1 and 2, giving [a,c,d].
        /// </summary>
        public static T[] ExceptElement<T>(this T[] arr, int idx)
        {
            T[] newArray = new T[arr.Length - 1];

            if (idx > 0)
            {
                Array.Copy(arr, newArray, idx);
            }

            if (idx < arr.Length - 1)
            {
                Array.Copy(arr, idx + 1, newArray, idx, arr.Length - idx - 1);
            }

            return newArray;
        }

        /// <summary>
        /// Copies the whole array and sets idx in the copy, leaving arr unchanged.
        /// </summary>
        public static T[] ReplaceElement<T>(this T[] arr, int idx, T elem)
        {
            T[] newArray = new T[arr.Length];
            Array.Copy(arr, newArray, arr.Length);
            newArray[idx] = elem;

            return newArray;
        }

        /// <summary>
        /// Counts down from start: ReverseRange(5, 3) yields 5, 4, 3, and count 0 yields nothing.
        /// </summary>
        public static IEnumerable<int> ReverseRange(int start, int count)
        {
            for (int x = start, i = 0; i < count; x--, i++)
                yield return x;
        }

        /// <summary>
        /// Distance in the XZ plane only; the y of both points is dropped.
        /// </summary>
        public static float Distance2D(Vector3 a, Vector3 b)
        {
            return Vector3.Distance(
               new Vector3(a.x, 0, a.z),
               new Vector3(b.x, 0, b.z)
            );
        }

        /// <summary>
        /// Projects pnt onto the infinite line through linePnt, so the result can lie on either
        /// side of linePnt at any distance.
        /// </summary>
        public static Vector3 NearestPointOnLine(Vector3 linePnt, Vector3 lineDir, Vector3 pnt)
        {
            lineDir.Normalize();//this needs to be a unit vector
            var v = pnt - linePnt;
            var d = Vector3.Dot(v, lineDir);

            var lineProjected = linePnt + lineDir * d;

            return lineProjected;
        }

        /// <summary>
        /// Segment version: t is the distance from vA along the unit direction to the projected
        /// point, and the result is clamped to the endpoints. Example: vA (0,0,0), vB (4,0,0) and
        /// vPoint (6,2,0) give t = 6, which is at least 4, so vB is returned. If vA equals vB, the
        /// direction is zero, t is 0 and vA is returned.
        /// </summary>
        public static Vector3 ClosestPointOnLine(Vector3 vA, Vector3 vB, Vector3 vPoint)
        {
            var vVector1 = vPoint - vA;
            var vVector2 = (vB - vA).normalized;

            var d = Vector3.Distance(vA, vB);

            var t = Vector3.Dot(vVector2, vVector1);

            if (t <= 0)
                return vA;

            if (t >= d)
                return vB;

            var vVector3 = vVector2 * t;

            var vClosestPoint = vA + vVector3;

            return vClosestPoint;
        }
    }
}
