/*
 * Keeps one instance across scenes that reads and writes two on/off notification settings in
 * SaveManager. The first time it runs, it sets both settings to enabled.
 */
using Veltafen.Quests;

using UnityEngine;

namespace Veltafen
{
	[AddComponentMenu( "Game/Push Controller" )]
	public class PushController : Singleton<PushController>
	{
		#region private fields

		private bool healthPushesEnabled;
		private bool leavePushesEnabled;
		#endregion
		#region Unity Override Functions

		/// <summary>
		/// This flag is static, so it outlives scene loads. The first instance to wake claims it
		/// and is kept across scenes, and every later instance destroys itself.
		/// </summary>
		static bool started = false;

		void Awake()
		{
			if ( !started ) {
				started = true;

				// Missing keys are seeded with 1, so both settings start out enabled. Values the
				// player has already saved are left untouched.
				if ( !SaveManager.HasKey( "HEALTH_NOTIFICATION" ) ) {
					SaveManager.SetInt( "HEALTH_NOTIFICATION", 1 );
				}

				if ( !SaveManager.HasKey( "LEAVE_NOTIFICATION" ) ) {
					SaveManager.SetInt( "LEAVE_NOTIFICATION", 1 );
				}

				DontDestroyOnLoad( gameObject );
			}
			else {
				Destroy( gameObject );
				return;
			}
		}
		#endregion

		#region public methods

		public bool IsHealthPushesEnabled()
		{
			// Any stored value above zero counts as enabled, and a missing key defaults to 1.
			return SaveManager.GetInt( "HEALTH_NOTIFICATION", 1 ) > 0 ? true : false;
		}

		public bool IsLeavePushesEnabled()
		{
			return SaveManager.GetInt( "LEAVE_NOTIFICATION", 1 ) > 0 ? true : false;
		}

		public void SetHealthPushesEnabled( bool v )
		{
			if ( v )
				SaveManager.SetInt( "HEALTH_NOTIFICATION", 1 );
			else
				SaveManager.SetInt( "HEALTH_NOTIFICATION", 0 );
		}

		public void SetLeavePushesEnabled( bool v )
		{
			if ( v ) {
				SaveManager.SetInt( "LEAVE_NOTIFICATION", 1 );
			}
			else {
				SaveManager.SetInt( "LEAVE_NOTIFICATION", 0 );
			}
		}

		#endregion
	}
}
