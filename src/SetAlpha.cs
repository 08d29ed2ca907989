/*
 * Each time the object is enabled, the alpha field is copied to whichever UIPanel, UISprite,
 * UITexture and UILabel components it has.
 */
using UnityEngine;

public class SetAlpha : MonoBehaviour {

  public float alpha = 0;
  GameObject go;

  private void OnEnable(){

    UIPanel panel = gameObject.GetComponent<UIPanel>();
    // The (bool) cast uses Unity's object check, so missing components are skipped.
    if ( (bool)panel ){ panel.alpha = alpha; }

    UISprite sprite = gameObject.GetComponent<UISprite>();
    if ( (bool)sprite ){ sprite.alpha = alpha; }

    UITexture texture = gameObject.GetComponent<UITexture>();
    if ( (bool)texture ){ texture.alpha = alpha; }

    UILabel textlabel = gameObject.GetComponent<UILabel>();
    if ( (bool)textlabel ){ textlabel.alpha = alpha; }
  }
}
