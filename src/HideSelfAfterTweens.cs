using UnityEngine;

//Add to PopupWindows in the inspector that are using a HideInAnimation tween but
//that are having the animation switched in and out with the same gameobject enabled/disabled
//For example NoAdsWindow
public class HideSelfAfterTweens : MonoBehaviour {

	[HideInInspector]
	public float duration = 1f;
	public void Awake(){
		UITweener[] tweens = transform.GetComponentsInChildren<UITweener>();
		foreach(UITweener tween in tweens){
			if(tween.duration > duration){
				duration = tween.duration;
			}
		}
	}	
	public void OnEnable(){
		CancelInvoke();
		Invoke("HideSelf",duration);
	}
	
	void HideSelf(){
		NGUITools.SetActive(gameObject, false);
	}

	public void close(){
		NGUITools.SetActive(gameObject,false);
	}
}
