/*
 * Flies a thrown weapon in a straight line toward target while spinning it.
 */
using UnityEngine;

public class LeftWeapon : MonoBehaviour {

  
  
    public Vector3 target;
    private Vector3 myTarget;
    Transform _Tranform;
    public float speed = 30f;
	int rotateWeapon = 1;
    public float rotateSpeed;
    Vector3 normDir;
    // Use this for initialization
    void Start()
    {
       
        _Tranform = transform;
        // Direction is fixed once here, so target must be set before the first frame; later
        // changes to target have no effect.
        normDir = (target - _Tranform.position).normalized;
    }
	
	// Update is called once per frame
	void Update () 
    {
       
        // Travel scales with the global grow speed, while the spin on the next line does not.
        _Tranform.position += normDir * speed * Time.deltaTime*SpeedController.controller.GetGrowSpeed();
	
		_Tranform.Rotate(Vector3.forward * rotateSpeed * Time.deltaTime);
	}
}
