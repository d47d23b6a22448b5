/*
 * Downloads a promo XML and then the textures it lists, caching them, and reports "Complete" or
 * "error" through the stored callback. UpdateData starts a connectivity check, which leads to
 * fetching the XML and parsing it into an id-to-url map. Textures then download in three passes
 * with suffixes "", "@1x" and "@2x". The shared fields countDownload and state drive the passes:
 * each cached or downloaded texture decrements the count, and at zero the next pass starts, or at
 * COMPLETE the XML is cached.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MIVIZA.Common;
using MIVIZA.Promo.Settings;

namespace MIVIZA.Promo
{
	public class PromoUpdater : AbstractUpdater 
	{
		public enum STATE
		{
			LOAD_FIRST,
			LOAD_SECOND,
			LOAD_THIDE,
			COMPLETE
		}

		/// <summary>
		/// Pass order relies on enum order, because completeDownloadTexture increments this value:
		/// LOAD_FIRST, LOAD_SECOND, LOAD_THIDE, COMPLETE.
		/// </summary>
		private STATE state = STATE.LOAD_FIRST;

		private string mainPromoXml;

		private string urlRequest;

		private bool connection;

		private Dictionary<string, string> textureList;

		/// <summary>
		/// Textures still pending in the current pass; downloadTextures resets it to
		/// textureList.Count for each pass.
		/// </summary>
		private int countDownload = -1;

		public PromoUpdater ()
			: base ()
		{
		}
		public override void UpdateData (Action<string> callback)
		{
			// When the module is disabled, the callback gets "Complete" at once and nothing is
			// downloaded.
			if (!PromoSettings.EnableUpdateModule) {
				callback.Invoke ("Complete");
				return;
			}
			state = STATE.LOAD_FIRST;
			updateCallback = callback;
			urlRequest = PromoSettings.UpdateParams;
			StartCoroutine (cor_getConnection ());
		}
		protected override void RefreshData ()
		{
			SaveManager.saveXmlInCache("PROMO_MAIN", mainPromoXml);
				
			updateCallback.Invoke ("Complete");
		}
		/// <summary>
		/// XML and connection errors report "error" at once. A texture failure only decrements the
		/// count and reports "error" when it reaches zero, without advancing the pass.
		/// </summary>
		protected override void Error (ERROR message)
		{
			switch (message) {
			case ERROR.LOAD_PROMO_XML:
				updateCallback.Invoke ("error");
				return;
			case ERROR.CONNECTION:
				updateCallback.Invoke ("error");
				return;
			case ERROR.PROMO_TEXTURE:
				countDownload--;
				break;
			}
			if (countDownload == 0) {
				updateCallback.Invoke ("error");
			}
		}
		IEnumerator cor_getConnection ()
		{
			StartCoroutine (cor_getStartConnectTime (2));
			WWW www = new WWW("http://www.google.com");
			
			yield return www;
			
			if (www.error != null) {
				connection = false;
				if (completeConnect == 1)
					yield break;
			} else {
				connection = true;
				if (completeConnect == 1)
					yield break;
			}
			completeConnect = 2;

			if (connection) {
				StartCoroutine (downloadXmlList ());
			} else {
				Error (ERROR.CONNECTION);
			}
			
		}
		IEnumerator downloadXmlList ()
		{
			StartCoroutine (cor_getStartConnectTime (5));
			WWW www = new WWW (urlRequest);
			
			yield return www;
			
			// An empty response body is handled the same as a request error.
			if (www.error == null && www.text != string.Empty) {
				if (completeConnect == 1)
					yield break;

				mainPromoXml = www.text;
				
				CompleteDownloadList (STATE.LOAD_FIRST);
			} else {
				if (completeConnect == 1)
					yield break;
				Error (ERROR.LOAD_PROMO_XML);
			}
			completeConnect = 2;
		}
		void CompleteDownloadList (STATE state)
		{
			textureList = Utils.simpleParseXmlPromo (mainPromoXml);
			
			// An XML with no parsed entries is treated as a failed XML load.
			if (textureList.Count == 0) {
				Error (ERROR.LOAD_PROMO_XML);
				return;
			}
			StartTextureDownload (state);
		}
		void StartTextureDownload (STATE state)
		{
			switch (state) {
			case STATE.LOAD_FIRST:
				downloadTextures (string.Empty);
				break;
			case STATE.LOAD_SECOND:
				downloadTextures ("@1x");
				break;
			case STATE.LOAD_THIDE:
				downloadTextures ("@2x");
				break;
			}
		}
		void downloadTextures (string mode)
		{
			countDownload = textureList.Count;
			int i = 0;
			
			List<string> listKey = new List<string> (textureList.Keys);
			
			foreach (string id in listKey) {
				// Cache keys include the suffix, so each pass checks its own variant. With 3
				// textures and 2 cached, the count is 1 after the loop and one coroutine runs.
				if (SaveManager.isTextureFromCache(id + mode)) {
					countDownload--;
				} else {
					StartCoroutine (downloadTexture (i, id + mode, Utils.getUrlTexture (textureList [id], mode)));
				}
				i++;
			}
			// If every texture is cached, the pass finishes right away and can chain straight into
			// the next one.
			if (countDownload == 0) {
				completeDownloadTexture ();
			}
		}
		public IEnumerator downloadTexture (int i, string id, string url_image)
		{
			StartCoroutine (cor_getStartConnectTime (10));
			WWW www = new WWW (url_image);
			
			yield return www;
			
			if (www.error == null) {
				if (completeConnect == 1)
					yield break;
				countDownload--;
				
				Texture2D texSave = www.texture;

				SaveManager.saveTextureInCache(texSave, id, ".png");
				completeDownloadTexture ();
			} else {
				if (completeConnect == 1)
					yield break;
				Error (ERROR.PROMO_TEXTURE);
			}
			completeConnect = 2;
		}
		void completeDownloadTexture ()
		{
			if (countDownload == 0) {
				
				// Advances to the next pass.
				state++;
				
				if (state == STATE.COMPLETE) {
					RefreshData ();
				} else {
					StartTextureDownload (state);
				}
			}
		}
	}
}
