// Stand-in for the SponsorPay SDK's Unity types the scripts name: the plugin's MonoBehaviour base and the
// error type of a failed coin request (no offer or video is ever available).
using UnityEngine;

namespace SponsorPay
{
	public class SponsorPayPluginMonoBehaviour : MonoBehaviour { }
	public class RequestError { }
}
