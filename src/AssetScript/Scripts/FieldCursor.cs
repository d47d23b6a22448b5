/*
 * Makes this object bob beside a text field's caret. Awake takes the parent as the field and
 * starts a coroutine that checks every 0.2 seconds for a child named "TextField - caret". Once
 * that child is found, Update follows the caret, but only while the caret's renderer is enabled.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class FieldCursor : MonoBehaviour {
	
	
	private float t;
    private GameObject Field;
    private bool isInit;
	
	private GameObject caret;
	
	void Awake()
	{
		t = 0;
		Field = this.gameObject.transform.parent.gameObject;
		StartCoroutine(cor_Init());
	}

    IEnumerator cor_Init()
    {
        while (caret == null)
        {
            yield return new WaitForSeconds(0.2f);
            Transform caretTransform = Field.transform.FindChild("TextField - caret");
            if (caretTransform != null) caret = caretTransform.gameObject;
        }
        isInit = true;
    }
	
	void Update()
	{
        if (!isInit) return;
		if (!caret.GetComponent<Renderer>().enabled) return;
		t += Time.deltaTime * 6;
		// The object sits 4 units right of the caret, and its z swings between -2 and 2. Because t
		// grows by 6 per second, one full swing takes about 2π/6 ≈ 1.05 seconds.
		gameObject.transform.localPosition = new Vector3(caret.transform.localPosition.x + 4, 0, 2 * Mathf.Cos(t));
	}
}
