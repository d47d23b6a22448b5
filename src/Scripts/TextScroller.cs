/*
 * Auto-scrolls a UIScrollList that shows one text item: StartScroll sets the text and starts a
 * coroutine that, every deltaTime seconds, nudges the scroll position by scrollDelta and wraps to
 * the top once it reaches 1.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Game/Objects/Text Scroller")]
[RequireComponent(typeof(UIScrollList))]
public class TextScroller : MonoBehaviour
{	
	[SerializeField]
	UIListItemContainer container;
	
	[SerializeField]
	float scrollDelta	=	0.0003f;

	[SerializeField]
	float deltaTime		=	0.05f;
	
	float currentScrollPosition;
	
	UIScrollList sList;
	
	public void StartScroll(string text)
	{
		currentScrollPosition = 0;
		container.Text = text;
		
		sList = GetComponent<UIScrollList>();
		
		StartCoroutine(CorScroll());
	}
	
	public void EmptyText()
	{
		container.Text = string.Empty;
	}
	
	IEnumerator CorScroll()
	{
		while (true)
		{
			currentScrollPosition = sList.ScrollPosition;
			
			currentScrollPosition += scrollDelta;
			
			sList.ScrollListTo(currentScrollPosition);
			
			// With the defaults, steps of 0.0003 every 0.05 s reach 1 after 3334 steps, about 167
			// seconds, before wrapping.
			if (currentScrollPosition >= 1.0f)
			{
				currentScrollPosition = 0.0f;
				
				sList.ScrollPosition = 0.0f;
			}
			
			yield return new WaitForSeconds(deltaTime);
		}
	}
}
