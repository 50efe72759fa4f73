/*
 * Tests whether two grid cells can be joined by a path of at most two turns through empty cells,
 * and from that lists the linkable tile pairs. CanLink is a recursive depth-first search that
 * shares the static Result flag across all its calls, and callers reset Result to false first.
 * CalcCanLink runs that search for each pair within each CakeDic group. It maps coordinates to
 * tile objects through Global.Map, stores unique pairs in Global.CanLinkList and shows their
 * count.
 */
using System.Linq;
using UnityEngine;

public class Logic : MonoBehaviour
{
    public static bool Result = false;

    /// <summary>
    /// Depth-first path search. turns counts the turns so far and direction is the last step (0 =
    /// start, 1 up, 2 right, 3 down, 4 left).
    /// </summary>
    public static bool CanLink(int x1, int y1, int x2, int y2, int turns = 0, int direction = 0)
    {
        // 转折大于2
        if (turns > 2) {
			Result = false;
			return Result;
		}

        // The target check comes before the occupied test, so the target tile's own 1 does not
        // block the path.
        if (x1 == x2 && y1 == y2) {
			Result = true;
			return Result;
		}

        // Direction 0 exempts the starting cell, which holds a tile; any later step onto a 1 ends
        // that branch.
        if (Global.Position[x1, y1] == 1 && direction != 0) {
			Result = false;
			return Result;
		}

        if (x1 > 0 && !Result) {
            // A change of direction adds a turn: going left, then up, then right, then down
            // reaches 3 turns, which the first check rejects. Bounds 0 and 11 keep the search
            // inside the 12×12 array.
            Result = CanLink(x1 - 1, y1, x2, y2, direction == 4 || direction == 0 ? turns : turns + 1, 4);
        }
        if (x1 < 11 && !Result) {
            Result = CanLink(x1 + 1, y1, x2, y2, direction == 2 || direction == 0 ? turns : turns + 1, 2);
        }
        if (y1 > 0 && !Result) {
            Result = CanLink(x1, y1 - 1, x2, y2, direction == 1 || direction == 0 ? turns : turns + 1, 1);
        }
        if (y1 < 11 && !Result) {
            Result = CanLink(x1, y1 + 1, x2, y2, direction == 3 || direction == 0 ? turns : turns + 1, 3);
        }

		return Result;
	}

	public static void CalcCanLink() {
		Global.CanLinkList.Clear ();
		foreach (var cakeDic in Global.CakeDic) {
			if (cakeDic.Value.Count > 0) {
				// Copied to an array so each unordered pair is taken once by index, with first <
				// second.
				var cakeDicArray = new Vector2[cakeDic.Value.Count];
				int i = 0;
				foreach (var item in cakeDic.Value) {
					cakeDicArray[i++] = item;
				}
				for (var first = 0; first < cakeDicArray.Length - 1; first++) {
					for (var second = first + 1; second < cakeDicArray.Length; second++) {
						// Reset so a path found for an earlier pair does not carry over.
						Result = false;
						if (CanLink((int)cakeDicArray[first].x, (int)cakeDicArray[first].y, (int)cakeDicArray[second].x, (int)cakeDicArray[second].y, 0, 0)) {
							// if the following condition is true, means it is already Added.
							var cake1 = FindCakeByVector(cakeDicArray[first]);
							var cake2 = FindCakeByVector(cakeDicArray[second]);
							if (Global.CanLinkList.Any(cll => cll.Cake1 == cake1 && cll.Cake2 == cake2)) {
								continue;
							}
							if (Global.CanLinkList.Any(cll => cll.Cake2 == cake1 && cll.Cake1 == cake2)) {
								continue;
							}
							// found can link pair
							Global.CanLinkList.Add(new CakePair {
								Cake1 = cake1,
								Cake2 = cake2
							});
						}
					}
				}
			}
		}
		// update hint
		Global.CanLinkNum.text = Global.CanLinkList.Count + string.Empty;
	}

	private static GameObject FindCakeByVector(Vector2 vector) {
		// Each grid cell got exactly one Map entry in InitGameParams, so Single finds one match
		// for a tile's coordinates.
		return Global.Map.Values.Single (cd => cd.X == vector.x && cd.Y == vector.y).Cake;
	}
}
