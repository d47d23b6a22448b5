/*
 * Whenever the component is enabled (Start also calls OnEnable), sets the SpriteText character
 * size from the first fontAttribs entry matching Utils.device, or to 20 when no entry matches.
 */
using UnityEngine;
using System;

namespace Veltafen {
	[RequireComponent(typeof(SpriteText))] // for SpriteText
	public class DeviseTextSizer : MonoBehaviour {
		public FontAttrib[] fontAttribs ;
		// Use this for initialization
		void Start () {
			OnEnable();
		}
		
		void OnEnable () {
			FontAttrib attrib = getAttribForDevice(Utils.device);
			print("Device : " + Utils.device);
			print("size: " + attrib.size);
			GetComponent<SpriteText>().SetCharacterSize(attrib.size);
		}

		FontAttrib getAttribForDevice(Device d) {
			for(int i = 0; i < fontAttribs.Length; i++) {
				if(fontAttribs[i].device == d) {
					return fontAttribs[i];
				}
			}
			return new FontAttrib() { 
				size = 20
			};
		}
	}

	[Serializable]
	public class FontAttrib {
		public Device device;
		public float size;
	}
}
