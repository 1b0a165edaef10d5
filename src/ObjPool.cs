/*
 * Keeps reusable instances of a prefab and, optionally, of an effect prefab. InitObj must run
 * first: it creates maxObjPool inactive copies under a given parent and records the prefab's
 * position as startPos. Each Get method returns the first inactive instance it finds. If none is
 * free, it instantiates a new one and adds it to the list, so the pool grows with demand. Returned
 * objects are still inactive, so the caller activates them, and deactivating them later makes them
 * available again.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ObjPool{

	[HideInInspector]
	public List<GameObject> ListObjPool ;
	public int maxObjPool;

	public GameObject preObj;

	public bool haveEffect = false ;
	public GameObject effectObj ;
	[HideInInspector]
	public List<GameObject> ListEffectObjPool ;


	[HideInInspector]
	public Vector3 startPos ;

	[Tooltip("Sử dụng khi đã kéo trực tiếp gameObject")]
	[HideInInspector]
	public bool isInit = false;
	/// <summary>
	/// Parent captured by InitObj and reused for every instance created later.
	/// </summary>
	private Transform tranParent;


	public void InitObj(Transform traParent = null)
	{
		tranParent = traParent;

		ListObjPool = new List<GameObject>();

		// Fallback position for GetObjWithPos, read from the prefab itself.
		startPos = preObj.transform.position ;

		GameObject temp = null ;

		for (int i = 0; i < maxObjPool; i++)
		{
			temp = GameObject.Instantiate(preObj);
			temp.transform.SetParent(traParent);

			temp.SetActive(false);

			ListObjPool.Add(temp);

			if (haveEffect) {
				// Requires an ObjectEffectPool on the prefab, which gives each pooled instance a
				// link back to this pool.
				temp.GetComponent<ObjectEffectPool> ().objpool = this;
				temp = GameObject.Instantiate (effectObj);
				temp.transform.SetParent (traParent);
				temp.SetActive (false);
				ListEffectObjPool.Add (temp);
			}
		}
	}

	public GameObject GetEffectObj()
	{
		if (!haveEffect)
			return null;

		foreach (GameObject obj in ListEffectObjPool)
		{
			if (!obj.activeInHierarchy)
				return obj;
		}


		GameObject tempp = GameObject.Instantiate(effectObj);

		if (tranParent) {
			tempp.transform.SetParent (tranParent);
		}

		ListEffectObjPool.Add(tempp);

		return tempp;
	}

	/// <summary>
	/// Unlike GetEffectObj, this does not check haveEffect. When no inactive object is found, it
	/// clones the given effect rather than effectObj.
	/// </summary>
	public GameObject GetEffectObjWithEffect(GameObject effect)
	{
		foreach (GameObject obj in ListEffectObjPool )
		{
			if (!obj.activeInHierarchy)
				return obj;
		}


		GameObject tempp = GameObject.Instantiate(effect);

		if (tranParent) {
			tempp.transform.SetParent (tranParent);
		}

		ListEffectObjPool.Add(tempp);

		return tempp;
	}


	public GameObject GetObj()
	{
		foreach (GameObject obj in ListObjPool )
		{
			if (!obj.activeInHierarchy)
				return obj;
		}


		GameObject tempp = GameObject.Instantiate(preObj);
		// Unlike the effect getters, this parents the copy even when tranParent is null, which
		// leaves it at the scene root.
		tempp.transform.SetParent(tranParent);
		ListObjPool.Add(tempp);

		return tempp;
	}


	public GameObject GetObjWithPos()
	{
		try{
			foreach (GameObject obj in ListObjPool )
			{
				if (!obj.activeInHierarchy)
				{
					// Moves a reused object back to startPos so it does not keep the position it
					// had when last deactivated.
					obj.transform.position = startPos ;
						return obj ;
				}
			}
		}catch(System.Exception ex)
		{
		}

		GameObject tempp = MonoBehaviour.Instantiate(preObj);
		tempp.transform.SetParent(tranParent);
		tempp.transform.position = startPos ;
		ListObjPool.Add(tempp);

		return tempp;
	}

	public GameObject GetObjWithOtherPos(Vector3 otherPos)
	{
		try{
			foreach (GameObject obj in ListObjPool )
			{
				if (!obj.activeInHierarchy)
				{
						obj.transform.position = otherPos  ;
						return obj ;
				}
			}
		}catch(System.Exception ex)
		{
		}

		GameObject tempp = MonoBehaviour.Instantiate(preObj);
		tempp.transform.SetParent(tranParent);
		tempp.transform.position = otherPos ;
		ListObjPool.Add(tempp);

		return tempp;
	}

	public GameObject GetObjWithOtherPosRotate(Vector3 otherPos , Quaternion rotate)
	{
		try{
			foreach (GameObject obj in ListObjPool )
			{
				if (!obj.activeInHierarchy)
				{
					obj.transform.position = otherPos  ;
					obj.transform.rotation = rotate ;
					return obj ;
				}
			}
		}catch(System.Exception ex)
		{
		}

		GameObject tempp = MonoBehaviour.Instantiate(preObj);
		tempp.transform.SetParent(tranParent);
		tempp.transform.position = otherPos ;
		tempp.transform.rotation = rotate ;
		ListObjPool.Add(tempp);

		return tempp;
	}
}
