/*
 * On each accepted swipe, shifts an image's alpha by 0.05 and steps a counter between 0 and 10. It
 * prints the counter and a RectTransform's rect and position, then ignores input for one second.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ui_Touch_test : MonoBehaviour
{
	public Image test;
	public RectTransform testTrans;
	public GameObject[] List;

	bool isDrag = false;
	int  textidx;

	void DragFlagInit()
	{
		isDrag = false;
	}
	public void SetVal(Vector2 val)
	{
		if (!isDrag)
		{
			// An x of exactly 0 raises the alpha and the counter; any other value lowers them.
			if (val.x == 0)
			{
				if (test.color.a < 1)
				{
					test.color = new Color(1, 1, 1, test.color.a + 0.05f);
				}
				if (textidx < 10)
				{
					textidx++;
				}
			}

			else
			{
				if (test.color.a > 0)
				{
					test.color = new Color(1, 1, 1, test.color.a - 0.05f);
				}
				if (textidx > 0)
				{
					textidx--;
				}
			}
			print(textidx);
			print(testTrans.rect);
			print(testTrans.anchoredPosition);
			isDrag = true;
			Invoke("DragFlagInit", 1.0f);
		}
	}
	void Start()
	{
	}

	void Update()
	{
	}
}
