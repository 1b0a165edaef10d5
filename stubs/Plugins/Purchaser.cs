// Stand-in for the billing service. It answers unpaid: nothing was ever bought here, so a restore
// restores nothing, and no start or setting marks anything bought.
using UnityEngine;

public class Purchaser : MonoBehaviour
{
    public static Purchaser m_Instance;

    void Awake()
    {
        m_Instance = this;
    }

    public void RestorePurchases()
    {
        Debug.Log("billing: no purchases to restore");
    }
}
