/*
 * Each enable emits one burst particle, flies this transform along a spline through pathPoints and
 * then fades it with tweenAlpha. Disabling puts it back at the second path point and resets the
 * tweens.
 */
using UnityEngine;

public class CoinStarEffect : MonoBehaviour
{
    public TweenScale tweenScale1;
    public TweenScale tweenScale2;
    public TweenAlpha tweenAlpha;
    public float time = 1;

    public ParticleSystem burst;
    public GameObject moveObject;    	
	public Transform[] pathPoints;
	public GoEaseType easeType;
	public float delay = 0;
	
	private Vector3[] targets;
	private GoTweenConfig flyConfig;
	private GoSpline path;

    private void Awake()
    {
        // Point positions are read only once, here, so moving pathPoints later doesn't change the
        // path.
        ConvertPath();
    }

    private void OnEnable()
    {
        DoEffect();        
    }

    private void OnDisable()
    {
        // Needs at least two path points, or this index is out of range.
        transform.position = targets[1];
        tweenAlpha.Reset();
        tweenAlpha.enabled = false;
        tweenScale1 .Reset();
        tweenScale1.enabled = true;
        tweenScale2.Reset();
        tweenScale2.enabled = true; 
    }
	
	private void ConvertPath()
	{	
		// convert point data into Vector3 for GoKitPath
		targets = new Vector3[pathPoints.Length];
		
		for (int i = 0; i < pathPoints.Length; i++)
		{
			targets [i] = pathPoints [i].position;
		}				

		// set spline path movement
		path = new GoSpline(targets, false);
	}

    public void DoEffect()
    {
        burst.Emit(1);

        // The config is built once and reused on later enables, so changes to delay or easeType
        // after the first run have no effect.
        if (flyConfig == null)
        {
            // add flying sequence after burst
			flyConfig = new GoTweenConfig().positionPath(path, false).setEaseType(easeType).setDelay(delay).onComplete(
			   					 (AbstractGoTween completeHandle) => {
                TweenComplete();
            });
        }

        Go.to(transform, time, flyConfig);
    }

    public void TweenComplete()
    {
        tweenAlpha.Play(true);
    }	

    private void ShutOff()
    {
		NGUITools.SetActive(gameObject, false);
    }
}
