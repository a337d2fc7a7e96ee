/*
 * Sizes and places UI rectangles once at start from the screen size: seven equal header cells run
 * left to right along the top, the Hide and GridScaler cells sit one cell-height below the last
 * and first header cells, and three rows of square buttons stack up from the bottom edge. In every
 * row, each element's x is the previous element's x plus its width.
 */
using UnityEngine;

public class UIArrange : MonoBehaviour
{
	//Variables
	public RectTransform Hide;
	public RectTransform GridScaler;
	public RectTransform [] X = new RectTransform [7];
	public RectTransform [] TopLine = new RectTransform [4];
	public RectTransform [] UpperLine = new RectTransform [8];
	public RectTransform [] BottonLine = new RectTransform [8];

	//Funciones
	private void Start ()
	{
		float w = Screen.width;
		float h = Screen.height;

		for (int i = 0; i < X.Length; i++)
		{
			// Each header cell is one seventh of the screen width and 5.625% of its height; on
			// 1080x1920 that is about 154x108.
			X [i].sizeDelta = new Vector2 (w / 7, h * 0.05625f);

			if (i == 0)
			{
				X [0].position = new Vector2 (X [0].sizeDelta.x / 2, h - X [0].sizeDelta.y / 2);
			}
			else 
			{
				X [i].position = new Vector2 (X [i - 1].position.x + X [i - 1].sizeDelta.x, h - X [0].sizeDelta.y / 2);
			}
		}

		Hide.sizeDelta = X [X.Length - 1].sizeDelta;
		Hide.position = new Vector2 (X [X.Length - 1].position.x, X [X.Length - 1].position.y - X [X.Length - 1].sizeDelta.y);

		GridScaler.sizeDelta = X [0].sizeDelta;
		GridScaler.position = new Vector2 (X [0].position.x, X [0].position.y - X [0].sizeDelta.y);

		// With n = 16, every button is a square of side w/16, so eight buttons span half the
		// width.
		int n = 16;
		for (int i = 0; i < BottonLine.Length; i++)
		{
			BottonLine [i].sizeDelta = new Vector2 (w / n, w / n);

			if (i == 0)
			{
				BottonLine [0].position = new Vector2 (BottonLine [0].sizeDelta.x / 2, BottonLine [0].sizeDelta.y / 2);
			}
			else 
			{
				BottonLine [i].position = new Vector2 (BottonLine [i - 1].position.x + BottonLine [i - 1].sizeDelta.x, BottonLine [0].sizeDelta.y / 2);
			}
		}

		for (int i = 0; i < UpperLine.Length; i++)
		{
			UpperLine [i].sizeDelta = new Vector2 (w / n, w / n);

			if (i == 0)
			{
				// A y of 1.5 sides stacks this row on BottonLine (0.5 sides); TopLine at 2.5 sides
				// sits above it.
				UpperLine [0].position = new Vector2 (UpperLine [0].sizeDelta.x / 2, UpperLine [0].sizeDelta.y / 2 * 3);
			}
			else 
			{
				UpperLine [i].position = new Vector2 (UpperLine [i - 1].position.x + UpperLine [i - 1].sizeDelta.x, UpperLine [0].sizeDelta.y / 2 * 3);
			}
		}

		for (int i = 0; i < TopLine.Length; i++)
		{
			TopLine [i].sizeDelta = new Vector2 (w / n, w / n);

			if (i == 0)
			{
				TopLine [0].position = new Vector2 (TopLine [0].sizeDelta.x / 2, TopLine [0].sizeDelta.y / 2 * 5);
			}
			else 
			{
				TopLine [i].position = new Vector2 (TopLine [i - 1].position.x + TopLine [i - 1].sizeDelta.x, TopLine [0].sizeDelta.y / 2 * 5);
			}
		}
	}
}
