using UnityEngine;

/// <summary>
/// Plays a group of alpha tweens forward and backward on alternate clicks. Init saves each tween's
/// delay, from and to values on Start. The first click plays the saved settings. The next click
/// swaps from and to and uses the delays in reverse order, so the tweens fade back in mirrored
/// order, e.g. delays 0, 0.2, 0.4 become 0.4, 0.2, 0.
/// </summary>
public class ToggleAlphaTweens : MonoBehaviour {
	public Collider buttonCollider;
	public TweenAlpha[] alphaTweens;
	private float[] delays;
	private float[] reversedCopy;
	private float[] to;
	private float[] from;
	private AnimationOrTween.Direction direction = AnimationOrTween.Direction.Forward;

	void Start () {
		Init();
	}
	void OnClick(){
		// The collider stays disabled until ActivateCollider turns it back on.
		buttonCollider.enabled = false;
		SwitchDelays();
	}
	void Init(){
		delays = new float[alphaTweens.Length];
		to = new float[alphaTweens.Length];
		from = new float[alphaTweens.Length];
		for(int i = 0; i < alphaTweens.Length; i++){
			delays[i] = alphaTweens[i].delay;
			to[i] = alphaTweens[i].to;
			from[i] = alphaTweens[i].from;
		}
		reversedCopy = ReverseArray(delays);
	}
	void SwitchDelays(){
		// Direction starts as Forward and flips before use, so the first click takes the else
		// branch with the saved values.
		direction = (direction == AnimationOrTween.Direction.Forward) ? AnimationOrTween.Direction.Reverse : AnimationOrTween.Direction.Forward;
		for(int i = 0; i < alphaTweens.Length; i++){
			if(direction == AnimationOrTween.Direction.Forward){
				alphaTweens[i].delay = reversedCopy[i];
				alphaTweens[i].to = from[i];
				alphaTweens[i].from = to[i];
			}else{
				alphaTweens[i].delay = delays[i];
				alphaTweens[i].to = to[i];
				alphaTweens[i].from = from[i];
			}
			alphaTweens[i].Reset();
			alphaTweens[i].Play(true);
		}
	}
	float[] ReverseArray(float[] original){
		float[] temp = new float[original.Length];
		for(int i = 0; i < temp.Length; i++){
			temp[i] = (original[original.Length - 1 - i]);
		}
		return temp;
	}
	void ActivateCollider(){
		buttonCollider.enabled = true;
	}
}
