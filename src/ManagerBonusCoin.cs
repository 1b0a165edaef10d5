/*
 * Reveals a list of coin objects one by one from a coroutine started in Start; an empty list shows
 * nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class CoinShow {
    public GameObject objCoin;
    public float timeShow;
}

public class ManagerBonusCoin : MonoBehaviour
{

    public List<CoinShow> listCoin;
    public bool sameTimeShow;
    public bool isEndFrame;
    public float timeShow;
  public void Start()
  {
      StopAllCoroutines();
      StartCoroutine(ShowCoin());
  }

  IEnumerator ShowCoin()
  {
      // Waits run in sequence before each coin, so per-coin times are gaps, not absolute: values
      // 0.5 and 1 show coins at 0.5 s and 1.5 s.
      for (int i = 0; i < listCoin.Count; i++)
      {
          if (sameTimeShow)
          {
              // isEndFrame shows one coin per frame instead of waiting timeShow seconds.
              if (isEndFrame)
              {
                  yield return new WaitForEndOfFrame();
              }
              else
              {
                  yield return new WaitForSeconds(timeShow);
              }
             
          }
          else
          {
              yield return new WaitForSeconds(listCoin[i].timeShow);
          }
          listCoin[i].objCoin.SetActive(true);
      }
      StopAllCoroutines();
  }
}
