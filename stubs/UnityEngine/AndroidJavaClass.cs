// Stand-in for UnityEngine.AndroidJavaClass: a Java class on the device that is not rebuilt here (see AndroidJavaObject).
namespace UnityEngine
{
	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
