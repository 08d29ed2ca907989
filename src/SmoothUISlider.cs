/*
 * Animates a UISlider toward a target value with a GoTweenChain. Setting sliderValue, directly or
 * via SetSliderValue, tweens when the target rises or maxUpTimes is positive, and otherwise snaps;
 * an inactive object always snaps. A chain fills the bar maxUpTimes times, sending OnMaxUpReached
 * and resetting to zero after each fill, then tweens to the target and sends
 * OnProgressTweenComplete. Go writes the sliderTween property, and each update copies it onto the
 * slider.
 */
using UnityEngine;

[RequireComponent(typeof(UISlider))]
public class SmoothUISlider : MonoBehaviour
{
	[SerializeField] private float sliderTime = 2f;
	[SerializeField] private float minimumTime = 1f;
	[SerializeField] private GoEaseType easeType;

	[SerializeField] private SliderParticleEffect sliderParticleEffect;

	private float mSliderValue;
	private float mSliderTween;
	/// <summary>
	/// Starting point for comparisons and tween durations; set by SetSlider and zeroed after each
	/// fill.
	/// </summary>
	public	float previousSliderValue;
	
	[SerializeField] private bool test = false;
	private int maxUpTimes = 0;
	private GameObject sendMaxUpCallBackTo;
	public float sliderValue
	{
		get
		{
			return mSliderValue;
		}
		set
		{	
			this.mSliderValue = value;
			StartSlider();
		}
	}
	
	public float sliderTween
	{
		get
		{
			return mSliderTween;
		}
		set
		{
			this.mSliderTween = value;
		}
	}

	private float testValue = .5f;
	private GoTweenChain chain;
	
	private UISlider _slider;
	[SerializeField] private bool debug = false;
	
	private UISlider slider {
		get{ 
			if(null == this._slider)
			{
				this._slider = this.GetComponent<UISlider>();
			}
			return this._slider;
		}
	}
	
	public void SetSliderValue(float toValue, int maxUpTimes = 0, GameObject sendMaxUpCallBackTo = null){

		this.maxUpTimes = maxUpTimes;
		// Passing null keeps the earlier callback target.
		if(sendMaxUpCallBackTo != null){
			this.sendMaxUpCallBackTo = sendMaxUpCallBackTo;
		}
		
		sliderValue = toValue;
	}
	
	private void StartSlider()
	{
		if(!gameObject.activeInHierarchy)
		{
			SetSlider(mSliderValue);
			return;
		}

		// Equal or lower targets with no fills are drawn at once without animation.
		if(mSliderValue > previousSliderValue || maxUpTimes > 0) //adding jackpot?
		{
			StartTweeningSlider(mSliderValue);
		}
		else if(mSliderValue <= previousSliderValue || maxUpTimes == 0)
		{
			SetSlider(mSliderValue);
		}
		
	}
	
	private void StartTweeningSlider(float toValue)
	{
		if(debug){
			Debug.LogError("StartTweeningSlider ---------> slider up (toValue: " + toValue + ", maxUpTimes: " + maxUpTimes + ")");
		}
		// First fill time scales with distance to full: from 0.4 with sliderTime 2 it is 1.2 s,
		// floored at minimumTime. Later fills take the full sliderTime.
		float t = Mathf.Max(Mathf.Abs(1f - previousSliderValue) * sliderTime, minimumTime);
		
		// The old chain is destroyed first so two chains never drive sliderTween together.
		if(chain != null)
		{
			chain.destroy ();
		}

		chain = new GoTweenChain();
		var  c = new GoTweenConfig().floatProp("sliderTween", 1f)
							.setEaseType(this.easeType)
							.onBegin((sliderBegin) => {
									sliderParticleEffect.StartEffect();
						})
							.onUpdate((sliderUpdate) => {
									UpdateTweeningSlider();
  						})
							.onComplete((complete) => {
									OnMaxUpReached();
  						});
		// Every fill tween shares config c, so each one calls OnMaxUpReached when it completes.
		for(int i = 0; i < maxUpTimes; i++){
			var tween = new GoTween(this, t, c);
			t = sliderTime;
			chain.append(tween);
		}

		// The final leg is timed from previousSliderValue as it was when the chain was built: from
		// 0.4 to 0.7 with sliderTime 2 gives max(0.6, 1) = 1 s.
		t = Mathf.Max(Mathf.Abs(toValue - previousSliderValue) * sliderTime, minimumTime);

		var c2 = new GoTweenConfig().floatProp("sliderTween", toValue)
							.setEaseType(this.easeType)
							.onBegin((sliderBegin) => {
									sliderParticleEffect.StartEffect();
							})
							.onUpdate((sliderUpdate) => {
									UpdateTweeningSlider();
							});
		var tween2 = new GoTween(this, t, c2);
			
		chain.append(tween2);
		chain.setOnCompleteHandler((complete) =>
			OnTweenComplete());
		
		chain.autoRemoveOnComplete = true;
		chain.play();
		// Cleared so later value changes do not repeat the fills.
		maxUpTimes = 0;
	}

	
	void OnDisable(){
		Go.killAllTweensWithTarget(this);
		if(chain !=null){
			chain.destroy();
		}
	}

	private void UpdateTweeningSlider()
	{
		// The bar is never drawn below 0.01.
		slider.sliderValue = Mathf.Max(mSliderTween, .01f);
	}
	
	public void SetSlider(float val)
	{

		slider.sliderValue = Mathf.Max(val, .01f);
						
		sliderParticleEffect.StopEffect();
		// Keeps the tween and the starting point in line with the value just drawn.
		mSliderTween = val;
		this.previousSliderValue = val;
	}
	
	private void OnTweenComplete()
	{
		
		if(gameObject == null)
		{
			Debug.LogError("Avoiding null in SmoothUISlider. :)");
			return;
		}
		
		if(debug) Debug.LogError("OnTweenComplete - final tween complete... mSliderValue: " + mSliderTween + " / " + mSliderValue + "\n" + NGUITools.GetHierarchy(gameObject));
		
		SetSlider(mSliderValue);
		
		// Only sent to a different object that is active in the hierarchy.
		if(sendMaxUpCallBackTo != null && 
		   sendMaxUpCallBackTo != gameObject && 
		   sendMaxUpCallBackTo.activeInHierarchy){ //plus call back exists, it's not equal to gameObject, and its in hierarchy
			sendMaxUpCallBackTo.SendMessage("OnProgressTweenComplete");
		}
	}
	private void OnMaxUpReached(){
		if(debug) Debug.LogError("OnMaxUpReached!");
		if(sendMaxUpCallBackTo != null && 
		   sendMaxUpCallBackTo != gameObject && 
		   sendMaxUpCallBackTo.activeInHierarchy){
			sendMaxUpCallBackTo.SendMessage("OnMaxUpReached");
		}
		sliderParticleEffect.StopEffect();
		// After a fill the next leg starts from zero.
		mSliderTween = 0;
		sliderTween = 0;
		previousSliderValue  = 0;
	}
}
