/*
 * When this object is disabled, every UITweener on it is rewound and re-enabled, and so is every
 * tweener on all its descendants when doRecursively is set. The play direction can be forced
 * first.
 */
using UnityEngine;

public class OnDisableResetTweensRecursively : MonoBehaviour
{
  public enum DIRECTION {NONE, FORWARD, REVERSE}
  public DIRECTION resetTo;
  public bool doRecursively = true;
  void OnDisable()
  {
    ResetEffectRecursively(transform, doRecursively);
  }

  public void ResetEffectRecursively(Transform t, bool isRecursive)
  {
    UITweener[] tweeners = t.GetComponents<UITweener>();
    if (tweeners.Length > 0)
    {
      for (int i = 0; i < tweeners.Length; i++)
      {
        if (resetTo != DIRECTION.NONE)
        {
          ForceDirection(tweeners[i]);
        }
        // Reset runs after ForceDirection so the rewind uses the forced direction, and enabled is
        // set so the tweener can run again.
        tweeners[i].Reset();
        tweeners[i].enabled = true;
      }
    }
    if (isRecursive){
      foreach (Transform item in t){
        ResetEffectRecursively(item, true);
      }
    }
  }

  public void ForceDirection(UITweener UIT)
  {
    switch (resetTo)
    {
      case DIRECTION.FORWARD:
      // A negative amountPerDelta means the tween is running in reverse, so only then is it
      // flipped. REVERSE is the mirror case.
      if (UIT.amountPerDelta < 0)
      {
        UIT.Play(true);
      }
      break;
      case DIRECTION.REVERSE:
      if (UIT.amountPerDelta > 0)
      {
        UIT.Play(false);
      }
      break;
    }
  }
}
