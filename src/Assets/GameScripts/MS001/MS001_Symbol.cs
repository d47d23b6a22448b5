/*
 * Makes the MS001 symbol clickable only at stage 1, and deactivates it at any other stage. While
 * active it flashes. A tap when no window is open shows the symbol picture and then a player
 * thought. After that, journal record 4 is added and the story moves to stage 2. The object
 * destroys itself on the tap, and the close delegates still run afterwards.
 */
using UnityEngine;
using System.Collections;
using Veltafen;
using Veltafen.DataResources;
using Veltafen.MS;


namespace Veltafen
{
	[AddComponentMenu("MS/MS001/MS001 Symbol")]
	[RequireComponent(typeof(InputHandler))]
	public class MS001_Symbol : MonoBehaviour
	{
		private void Awake()
		{
			if (Singleton<MSManager>.GetSingleton().GetStage(MSManager.MS001) == 1)
			{
				StartCoroutine(CorLight());

				GetComponent<InputHandler>().RegisterAction(delegate(Vector2 pos)
				{
					// Taps are ignored while any window is open, so the symbol cannot be opened
					// behind another panel.
					if (!Game.GetWindowState().ExistWindows())
					{
						if (SceneUtils.PinchCameraRaycastName(pos) == name)
						{
							MSItemPanel.Data d = new MSItemPanel.Data();
							d.Tex = TexturesHolder.GetTexture("Textures/MS/MS001_Symbol");
							d.CloseAction = delegate(object t)
							{
								MSPlayerMindPanel.Data d1 = new MSPlayerMindPanel.Data();
								d1.Text = Localization.GetText("MS001_4");
								d1.CloseAction = delegate(object t1)
								{
								
									Game.GetMSJournalManager().AddEntryRecord(MSManager.MS001, "MS001_REC_4");
									Singleton<MSManager>.GetSingleton().SetStage(MSManager.MS001, 2);
								};
								Singleton<MSManager>.GetSingleton().ShowMind(d1);
							};

							MSItemPanel.Create(d);


							StopAllCoroutines();
							Destroy(gameObject);
						}
					}
				});
			}
			else
			{
				gameObject.SetActiveRecursively(false);
			}
		}

		private IEnumerator CorLight()
		{
			while (true)
			{
				yield return new WaitForSeconds(10);

				// Every ten seconds the tint is set to light grey for 1.5 s, and then the colour
				// read just before is put back.
				Color oldColor = GetComponent<Renderer>().material.GetColor("_Color");
				GetComponent<Renderer>().material.SetColor("_Color", new Color(0.9f, 0.9f, 0.9f, 1));

				yield return new WaitForSeconds(1.5f);

				GetComponent<Renderer>().material.SetColor("_Color", oldColor);
			}
		}
	}
}
