/*
 * Holds a link to the ObjPool that created this instance, assigned in InitObj.
 */
using UnityEngine;

public class ObjectEffectPool : MonoBehaviour {

	[HideInInspector]
	public ObjPool objpool;
}
