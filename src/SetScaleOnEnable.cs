using UnityEngine;

public class SetScaleOnEnable : MonoBehaviour {

	public Vector3 scale = new Vector3(1f,1f,1f);
	
	// Use this for initialization
	void Awake () {
		
		if(scale!=Vector3.one)
			return;
		
		TweenScale ts = GetComponent<TweenScale>();
		
		if(null==ts)
			return;
		
		if(ts.delay>0)
			return;
		
		scale = ts.from;
	}
	
	public void OnEnable () {
		this.transform.localScale = scale;
	}
	
	// Update is called once per frame
	public void Update () {
		
	}
}
