/*
 * An empty MonoBehaviour component that defines no fields or behaviour.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ControllerInstance : MonoBehaviour {
}
