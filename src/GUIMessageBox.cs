/*
 * In-scene message box. Show sets the text, sizes the background to it, places the button at the
 * bottom edge and raises OnShow. Hide deactivates the box and raises OnHide, and Start wires the
 * button click to Hide.
 */
using UnityEngine;
using System;

public class GUIMessageBox : MonoBehaviour
{
	public UILabel		Text;
	public UISprite		Background;
	public UIButton		Button;

	private bool _isInitialized;
	private Vector3 _textPosition;

	public event Action OnShow;
	public event Action OnHide;

	public bool IsVisible
	{
		get { return gameObject.activeInHierarchy; }
	}

	public void Show(string text, bool showButton = true)
	{
		Text.text = text;

		if (Button.gameObject.activeSelf != showButton)
		{
			// The text's authored position is captured once, the first time button visibility
			// changes, so it can be restored when the button returns.
			if (!_isInitialized)
			{
				_textPosition = Text.transform.localPosition;
				_isInitialized = true;
			}

			if (showButton)
			{
				Text.transform.localPosition = _textPosition;
			}
			else
			{
				Text.transform.localPosition = Vector3.zero;
			}

			Button.gameObject.SetActive(showButton);
		}

		Background.height = Text.height + 70;
		// E.g. text 100 high gives a 170 background and puts the button at y -85.
		Button.transform.localPosition = new Vector3(0.0f, -Background.height / 2);
		gameObject.SetActive(true);

		if (OnShow != null)
		{
			OnShow();
		}
	}

	public void Hide()
	{
		gameObject.SetActive(false);

		if (OnHide != null)
		{
			OnHide();
		}
	}

	public void Start()
	{
		Button.onClick.Add(new EventDelegate(Hide));
	}
}
