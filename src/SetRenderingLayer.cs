/*
 * Applies the inspector's sorting layer name and order to this object's Renderer on Start.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SetRenderingLayer : MonoBehaviour {

	public string sortingLayer;
	public int sortingOrder;

	void Start () 
	{
		GetComponent<Renderer>().sortingLayerName = sortingLayer;
		GetComponent<Renderer>().sortingOrder = sortingOrder;

	}
}
