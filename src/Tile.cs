using UnityEngine;

/// <summary>
/// The collision shape of one kind of map tile. A shape is a kind and the surface height at the
/// tile's left and right edge, as fractions of tileHeight above the tile's bottom; a flat ground at
/// 0.5 runs along the middle of its row. One instance serves every cell of its id, so the caller
/// sets tilePos to the cell's centre before each use.
/// </summary>
public class Tile {
	public const int EMPTY = 0;
	public const int GROUND = 1;
	public const int RAIL = 2;
	public const int LEDGE = 3;
	public const int WALL = 4;
	public const int RAMP = 5;
	public const int BOOST = 6;
	public const int CURVE = 7;
	public const int VEHICLE = 8;

	// How far below a grind tile's surface the collision point rides, in world units. Start sets
	// these per vehicle; a negative depth rides above the rail.
	public static float grindDepth = 0.25f;
	public static float normalGrindDepth = -0.2f;
	public static float smithGrindDepth = 0.9f;
	public static float ledgeGrindDepth = 9f;
	public static float ledgeSmithGrindDepth = 9f;
	// A falling point this close above a surface already touches it.
	public static float collisionBuffer = 0.7f;
	// The slope given for a level surface, kept apart from 0, which means no surface.
	public static float flatTileAngle = 0.01f;

	public Vector3 tilePos;

	private int kind = EMPTY;
	private float leftHeight;
	private float rightHeight;
	private int tileID = -1;

	protected void SetShape(int shapeKind, float left, float right) {
		kind = shapeKind;
		leftHeight = left;
		rightHeight = right;
	}

	/// <summary>
	/// The number in the class name: Tile2119 gives 2119, also when it shares the shape of Tile119.
	/// </summary>
	public int GetTileID() {
		if (tileID < 0) {
			tileID = int.Parse(GetType().Name.Substring(4));
		}
		return tileID;
	}

	// Position across the tile, 0 at its left edge and 1 at its right.
	private float Across(float x) {
		return Mathf.Clamp01((x - tilePos.x) / GlobalSettings.tileWidth + 0.5f);
	}

	private float SurfaceY(float x) {
		float t = Across(x);
		// A curve bends from the left slope into level ground at the right edge.
		if (kind == CURVE) {
			t = 1f - (1f - t) * (1f - t);
		}
		return tilePos.y + (leftHeight + (rightHeight - leftHeight) * t - 0.5f) * GlobalSettings.tileHeight;
	}

	/// <summary>
	/// Degrees, positive downhill toward +x; 0 for no surface, flatTileAngle for a level one.
	/// </summary>
	public float GetSlopeAtCollisionPoint(Transform point) {
		if (kind == EMPTY) {
			return 0f;
		}
		float drop = (leftHeight - rightHeight) * GlobalSettings.tileHeight;
		if (kind == CURVE) {
			drop *= 2f * (1f - Across(point.position.x));
		}
		float slope = (float)System.Math.Atan2(drop, GlobalSettings.tileWidth) * Mathf.Rad2Deg;
		if (slope == 0f) {
			return flatTileAngle;
		}
		return slope;
	}

	/// <summary>
	/// True when the point touches the surface, and obj is then moved so that the point sits on it
	/// (on grind tiles grindDepth below it). A falling point touches within collisionBuffer above the
	/// surface or anywhere below it in the tile; with stick the point keeps to the surface.
	/// </summary>
	public bool CheckCollision(Transform obj, Transform point, bool stick) {
		if (kind == EMPTY) {
			return false;
		}
		float surface = SurfaceY(point.position.x);
		if (IsGrind(point)) {
			surface -= grindDepth;
		}
		float gap = point.position.y - surface;
		if (!stick && gap > collisionBuffer) {
			return false;
		}
		obj.position = new Vector3(obj.position.x, obj.position.y - gap, obj.position.z);
		return true;
	}

	/// <summary>
	/// A point inside a wall, more than a quarter tile under its top, has run into it.
	/// </summary>
	public bool CheckSlam(Transform point) {
		if (kind != WALL) {
			return false;
		}
		if (Mathf.Abs(point.position.x - tilePos.x) > GlobalSettings.tileWidth / 2f) {
			return false;
		}
		return point.position.y < SurfaceY(point.position.x) - GlobalSettings.tileHeight / 4f;
	}

	/// <summary>
	/// A boost strip works on a rider whose middle is within half a rider of its surface.
	/// </summary>
	public bool CheckBoost(Transform skater) {
		if (kind != BOOST) {
			return false;
		}
		return Mathf.Abs(skater.position.y - SurfaceY(skater.position.x)) <= GlobalSettings.skaterHeight / 2f + collisionBuffer;
	}

	public bool IsGrind(Transform point) {
		return kind == RAIL || kind == LEDGE || kind == VEHICLE;
	}

	public bool IsLedge(Transform skater) {
		return kind == LEDGE || kind == VEHICLE;
	}

	public bool IsVehicle(Transform skater) {
		return kind == VEHICLE;
	}

	public bool IsJumpTile() {
		return kind == RAMP;
	}

	public bool IsSlowRotation(Transform skater) {
		return kind == CURVE;
	}

	public bool ApplyRotation(Transform skater) {
		return kind != EMPTY && kind != WALL;
	}

	public bool IsCurvedTile() {
		return kind == CURVE;
	}
}
