// Stand-in for UnityEngine.AndroidJavaClass: a Java class on a device that is not there (see AndroidJavaObject).
namespace UnityEngine
{
	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
