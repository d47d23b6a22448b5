/*
 * Cycles a SpriteText through a growing suffix. It shows the static text, then every half second
 * appends the next character of the dynamic string. After the last character it starts over from
 * the static text.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Search/Paused Text"), RequireComponent(typeof(SpriteText))]
public class PausedText : MonoBehaviour
{
	private SpriteText st;

    public void Animate(string staticText, string chars)
	{
		// The SpriteText is fetched here rather than in Start, so Animate must be called before
		// the coroutine reads st.
		this.st = this.GetComponent<SpriteText>();
		StartCoroutine(this.CorAnimate(staticText, chars));
	}
	
	private IEnumerator CorAnimate(string staticText, string dynamicText)
	{
		char[] chars = dynamicText.ToCharArray();
		
		int index = 0;
		
		string curText = staticText;
		
		while (true)
		{
			this.st.Text = curText;
			
			yield return new WaitForSeconds(0.5f);

            curText += chars[index];
			
			if (index == chars.Length - 1)
			{
				curText = staticText;
				index = 0;
			}
			else
			{
				index++;
			}
		}
	}
}
