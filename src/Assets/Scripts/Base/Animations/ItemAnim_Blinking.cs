/*
 * Makes Item's PackedSprite flicker while Item is active. Alpha eases from the previous target to
 * a random target drawn from fromAlpha up to (not including) toAlpha, in 0–255 units. A new target
 * is picked every timeInterval seconds, and the value is divided by 255 for the Color.
 */
using UnityEngine;

public class ItemAnim_Blinking: MonoBehaviour {
	public GameObject Item;
	public float timeInterval;
	public float fromAlpha;
	public float toAlpha;

	private float first;
	private float timer;
	private float ntimer;
	private Color color = new Color (150, 150, 150, 255);
	private float second = 255;

	void Update () {
		if (Item.active) {
			timer += Time.deltaTime;
			// Fraction of the current interval used as the lerp factor; with timeInterval 0.5 and
			// timer 0.25 it is 0.5.
			ntimer = timer / timeInterval;
			if (ntimer >= 1) {
				timer = 0;
				System.Random rand = new System.Random();
				first = second;
				second = rand.Next((int)fromAlpha, (int)toAlpha);
			}

			float alphaDrop = color.a;

			color.a = Mathf.Lerp(first, second, ntimer) / 255; 		

			alphaDrop -= color.a;
			Item.GetComponent<PackedSprite>().SetColor(color);
			// Logs when alpha fell by more than 0.2 in one frame.
			if (alphaDrop > 0.2f) {
				Debug.Log (" ololo " + alphaDrop);
				print (" first: " + first + " second " + second);
			}
		}
	}
}
