/*
 * Shared static z offsets for layering, world bounds on x and y, and a helper that makes a vector
 * at the origin with a given z.
 */
using UnityEngine;

/// <summary>
/// Static position constants
/// </summary>
public class StandardPositions
{ 
	/// <summary>
	/// Layer z values grow more negative as the number rises, from -20 to -110, and LAYER_MAX sits
	/// far beyond them at -490; EFFETS_Z matches LAYER_4 at -50.
	/// </summary>
	public static Vector3 LAYER_MAX = new Vector3(0, 0, -490);
		
		//asset specific
	public static Vector3 LAYER_1 = new Vector3(0, 0, -20);
	public static Vector3 LAYER_2 = new Vector3(0, 0, -30);
	public static Vector3 LAYER_3 = new Vector3(0, 0, -40);
	public static Vector3 LAYER_4 = new Vector3(0, 0, -50);
	public static Vector3 LAYER_6 = new Vector3(0, 0, -60);
	public static Vector3 LAYER_7 = new Vector3(0, 0, -70);
	public static Vector3 LAYER_8 = new Vector3(0, 0, -80);
	public static Vector3 LAYER_9 = new Vector3(0, 0, -90);
	public static Vector3 LAYER_10 = new Vector3(0, 0, -100);
	public static Vector3 LAYER_11 = new Vector3(0, 0, -110);
	
	
	public const float WORLD_X_MIN = -1024;
	public const float WORLD_X_MAX = 1024;
	public const float WORLD_Y_MIN = -767;
	public const float WORLD_Y_MAX = 767;

	public const float EFFETS_Z = -50f;
	
    /// <summary>
    /// GetCenterVectorOnZ(-50) gives (0, 0, -50), the same as LAYER_4.
    /// </summary>
    public static Vector3 GetCenterVectorOnZ(float z)
    {
        return new Vector3(0, 0, z);
    }
}
