/*
 * Declares enums for a NativeX plugin: session states, session commands, and ad commands named
 * with pub or sdk prefixes.
 */
namespace NativeX.UnityPlugin
{
	enum SessionState
	{
		PreInit, InProgress, Complete
	};
	
	enum SessionCommand
	{
		Initialize, InitComplete
	};
	
	enum AdCommand {
		pubFetch, pubShow,
		
		sdkNoAdAvailable, sdkAdFetchFailed, sdkFetchComplete, sdkShowFailed, sdkShowing, sdkUserRedirected, sdkDismissed, sdkExpired
	};
}
