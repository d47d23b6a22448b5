/*
 * Carries the fields for a Facebook feed post together with its result callback. The constructor
 * sets the network type and installs a default result handler when none is set. Create fills empty
 * arguments from the SocialNetworkSettings defaults before building the object.
 */
using UnityEngine.Events;

namespace MIVIZA.SocialNetwork
{
	public class FacebookPostMessageData : SocialPostMessageData
	{
		public string link;
		public string appName;
		public string caption ;
		public string message ;
		public string pictureURL;

		public FacebookPostMessageData():base()
		{
			type = SOCIAL_NETWORK_SYSTEM.FACEBOOK;
			if (resultFeed == null) {
				resultFeed = defaultResultFeed;
			}
		}
		public static FacebookPostMessageData Create(UnityAction<bool> resultFeed, string _message, string _link, string _caption, string _pictureURL)
		{
			// Only an exactly empty string is replaced by a default; a null argument passes
			// through unchanged.
			if (_link == string.Empty) {
				_link = Settings.SocialNetworkSettings.FacebookDefaultLink;
			}
			if (_caption == string.Empty) {
				_caption = Settings.SocialNetworkSettings.FacebookDefaultCaption;
			}
			if (_message == string.Empty) {
				_message = Settings.SocialNetworkSettings.FacebookDefaultMessage;
			}
			if (_pictureURL == string.Empty) {
				_pictureURL = Settings.SocialNetworkSettings.FacebookDefaultIcon;
			}
			string _name = Settings.SocialNetworkSettings.FacebookDefaultName;
			_name = _message;
			_message = string.Empty;
			return new FacebookPostMessageData()
			{
				resultFeed = resultFeed,
				link = _link,
				appName = _name,
				caption = _caption,
				message = _message,
				pictureURL = _pictureURL
			};
		}
	}
}
