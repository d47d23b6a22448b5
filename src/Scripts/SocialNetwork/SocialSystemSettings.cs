/*
 * Settings object for the social module, registered as MODULES.SOCIAL under the name
 * SocialNetworkSystems, plus its per-system settings type.
 */
using MIVIZA.Common;
using UnityEngine;

namespace MIVIZA.SocialNetwork
{
	public class SocialData : ModuleSettings {
		public bool facebookLogin = false;
		public SocialData(PLATFORM platform) : base(MODULES.SOCIAL, platform, "SocialNetworkSystems") {
		}
	}
	
	public class SettingsSocialNetworkSystem : AbstractSettingsSystem {
	}
}
