using UnityEngine;

/// <summary>
/// Base of popup screens: the back key calls OnBackKeyDown.
/// </summary>
public class BasePopup : MonoBehaviour
{
    protected virtual void OnEnable()
    {
    }

    protected virtual void OnDisable()
    {
    }

    public virtual void OnBackKeyDown()
    {
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            OnBackKeyDown();
        }
    }
}
