/*
 * Holds one shared static map type, which starts as the default map.
 */
using UnityEngine;

public class Utility{
	public static MapType maptype = MapType.DefaultMap;
}
