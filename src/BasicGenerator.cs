using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Outline helpers of the island generator. Tiles are one cell each, centred on whole numbers. An
/// outline is kept as cell boundaries (boundary b lies between cells b-1 and b, at b - 0.5) and
/// measured outwards: a negative side stores its boundary negated, so on every side a larger value
/// lies further out.
/// </summary>
public static class BasicGenerator {
	// How far a cloud piece sits outside the outline: in the middle of the ring of cells around it.
	const float outside = 0.5f;
	
	/// <summary>
	/// Maps each row of the tiles (children tagged "gr", at their world position moved by offset)
	/// to the outline on one side. Rows of x sides are z values and rows of z sides are x values,
	/// e.g. a row with tiles at x 2..5 maps to -2 on xNeg and to 6 on xPos.
	/// </summary>
	public static Dictionary<int, int> sideMapper (List<GameObject> children, AttachSide side, Vector2 offset) {
		Dictionary<int, int> result = new Dictionary<int, int>();
		bool xSide = (int)side < 2;
		bool negative = (int)side % 2 == 0;
		foreach(GameObject child in children) {
			if(child.tag != "gr") continue;
			Vector3 p = child.transform.position;
			int x = Mathf.RoundToInt(p.x + offset.x);
			int z = Mathf.RoundToInt(p.z + offset.y);
			int row = xSide ? z : x;
			// The lower boundary of the lowest cell, or the upper boundary of the highest one.
			int bound = negative ? -(xSide ? x : z) : (xSide ? x : z) + 1;
			int old;
			if(!result.TryGetValue(row, out old) || bound > old) result[row] = bound;
		}
		return result;
	}
	
	/// <summary>
	/// Turns a point of a side's outline (x: outline value, y: row boundary, z: size of the piece)
	/// into a world position. A corner (isPiece false) sits on the outline's corner point. A piece
	/// lies just outside the outline: along the side, with y as its end (turn 0), or turned across
	/// the side on a step of the outline at row boundary y, with x as its end when the outside of
	/// the step lies towards higher rows (turn 1) or as its start when it lies towards lower rows
	/// (turn -1).
	/// </summary>
	public static Vector3 coordsFromSpawn (Vector3 spawn, AttachSide side, bool isPiece = false, int turn = 0) {
		float depth = spawn.x;
		float row = spawn.y;
		if(isPiece) {
			if(turn == 0) {
				depth += outside;
				row -= spawn.z * 0.5f;
			} else {
				depth -= turn * spawn.z * 0.5f;
				row += turn * outside;
			}
		}
		if((int)side % 2 == 0) depth = -depth;
		
		// From boundaries to world coordinates.
		depth -= 0.5f;
		row -= 0.5f;
		if((int)side < 2) return new Vector3(depth, 0, row);
		return new Vector3(row, 0, depth);
	}
}
