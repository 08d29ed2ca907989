// Stand-in for UnityEngine.SocialPlatforms.ILocalUser: the player of a social platform, who signs in.
using System;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		void Authenticate(Action<bool> callback);
	}
}
