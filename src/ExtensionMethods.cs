/*
 * Adds a Vector3 extension returning its x and y, dropping z.
 */
using UnityEngine;
using UnityEngine.UI;



public static class ExtensionMethods
{
	
    public static Vector2 toVector2 (this Vector3 vec3) 
    {
       return new Vector2(vec3.x, vec3.y);
    }
}
