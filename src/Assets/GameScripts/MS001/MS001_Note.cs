/*
 * Makes the MS001 note clickable only while the story is at stage 8, and deactivates the object on
 * Awake at any other stage. While active it flashes every ten seconds. Tapping it opens the note
 * picture, then a note text, then a player thought. The chain adds journal records 11 and 12 and
 * finally moves the story to stage 9.
 */
using UnityEngine;
using System.Collections;
using Veltafen;
using Veltafen.DataResources;
using Veltafen.MS;

namespace Veltafen
{
	[RequireComponent(typeof(InputHandler))]
	[AddComponentMenu("MS/MS001/Note")]
	public class MS001_Note : MonoBehaviour
	{
		private void Awake()
		{
			if (Singleton<MSManager>.GetSingleton().GetStage(MSManager.MS001) == 8)
			{
				StartCoroutine(CorLight());

				GetComponent<InputHandler>().RegisterAction(delegate(Vector2 pos)
				{
					// The tap counts only when the camera raycast hits an object with this
					// object's name.
					if (SceneUtils.PinchCameraRaycastName(pos) == name)
					{
						MSItemPanel.Data d = new MSItemPanel.Data();
						d.Tex = TexturesHolder.GetTexture("Textures/MS/MS001_Note");

						d.CloseAction = delegate(object t)
						{
							NotePanel.Data d1 = new NotePanel.Data();
							d1.Text = Localization.GetText("MS001_11");

							d1.CloseAction = delegate(object t1)
							{
								Game.GetMSJournalManager().AddEntryRecord(MSManager.MS001, "MS001_REC_11");

								MSPlayerMindPanel.Data d2 = new MSPlayerMindPanel.Data();
								d2.Text = Localization.GetText("MS001_12");
								d2.CloseAction = delegate(object s)
								{
									Game.GetMSJournalManager().AddEntryRecord(MSManager.MS001, "MS001_REC_12");

									Singleton<MSManager>.GetSingleton().SetStage(MSManager.MS001, 9);
								};
								Singleton<MSManager>.GetSingleton().ShowMind(d2);
							};
							Singleton<MSManager>.GetSingleton().ShowNote(d1);
						};
						MSItemPanel.Create(d);

						// The object is removed as soon as the picture opens; the close delegates
						// use only Game and the MSManager singleton, so the chain still runs after
						// it is gone.
						StopAllCoroutines();
						Destroy(gameObject);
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

				Color oldColor = GetComponent<Renderer>().material.GetColor("_Color");
				GetComponent<Renderer>().material.SetColor("_Color", new Color(0.9f, 0.9f, 0.9f, 1));

				yield return new WaitForSeconds(1.5f);

				GetComponent<Renderer>().material.SetColor("_Color", oldColor);
			}
		}
	}
}
