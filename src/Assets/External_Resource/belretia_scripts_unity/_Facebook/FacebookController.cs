/*
 * Keeps one instance alive across scenes that posts a message through the MIVIZA social API to
 * Facebook and completes a manual quest when the post succeeds. Awake keeps the first instance
 * across scene loads and destroys later ones, and the init coroutine waits for the game controller
 * to finish initializing before clearing the login flag. PostImage only stores its arguments.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Veltafen
{
		
	public class FacebookController : Singleton<FacebookController>
	{
		byte[] currentBytes;
		string currentMessage = string.Empty;
		string currentKey = string.Empty;
		bool isLogin;
				
		#region Monobehaiv
			
		/// <summary>
		/// This flag is static and shared by all instances, so only the first Awake runs the init
		/// path.
		/// </summary>
		static bool started = false;
		void Awake()
		{
			if(!started)
			{
				started = true;
			
				DontDestroyOnLoad(gameObject);
			
				StartCoroutine(cor_Init());
		
			}else{
				Destroy(gameObject);
				return;
			}
			
		}
		
		#endregion
		
		#region Init
		
		IEnumerator cor_Init()
		{
			
			while(!Singleton<GameController>.GetSingleton(false).GameInitialized)
			{
				yield return new WaitForSeconds(0.2f);
			}
			
			isLogin = false;
			
		}
		
		#endregion

		public void PostMessageWithKey(string msg, string key)
		{
				currentMessage = msg;
				currentKey = key;
			MIVIZA_API.SocialNetworkPostMessage(msg,resultPost,key,MIVIZA.SocialNetwork.SOCIAL_NETWORK_SYSTEM.FACEBOOK);
			// Stored data is cleared right after the post is handed off. The callback gets only a
			// bool and does not read these fields.
			ClearData();			
		}
		/// <summary>
		/// A failed post does nothing.
		/// </summary>
		public void resultPost(bool result){
			if(result)
			{
				Game.GetManualManager().GetMQ00010Controller().CompleteQuest();	
			}
			
		}

		public void PostImage(byte[] bytes, string msg, string key)
		{
			currentBytes = bytes;
			currentMessage = msg;
			currentKey = key;
		}



		private void CreateErrorWindow()
		{
			Debug.Log("FacebookController no loginning");
		}
		private void ClearData()
		{
			currentMessage = string.Empty;
			currentKey = string.Empty;
			currentBytes = null;
		}
	}
}
