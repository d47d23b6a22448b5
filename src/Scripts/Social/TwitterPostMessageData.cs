/*
 * Holds the text and link for a Twitter post; Create fills blank values from the shared Facebook
 * defaults in Settings before building the object.
 */
using UnityEngine.Events;

namespace MIVIZA.SocialNetwork {
	public class TwitterPostMessageData : SocialPostMessageData {
		public string link;
		public string message;
		public string caption;
		
		public TwitterPostMessageData () {
			type = SOCIAL_NETWORK_SYSTEM.TWITTER;
		}
		
		public static TwitterPostMessageData Create(UnityAction<bool> resultFeed, string _message, string _link, string caption) {
			// Only an exactly empty string is replaced; a null link or message passes through
			// unchanged.
			if (_link == string.Empty)
				_link = Settings.SocialNetworkSettings.FacebookDefaultLink;
			if (_message == string.Empty)
				_message = Settings.SocialNetworkSettings.FacebookDefaultMessage;
			return new TwitterPostMessageData {
				link = _link, 
				message = _message
			};
		}
	}
}
