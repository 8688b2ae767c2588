/*
 * Carousel that slides a TUIGrid of GUITextureListItem children so that one image is in view.
 * Initialize counts the items and repositions the grid. Move changes the index with wraparound,
 * and Tween moves the grid by Direction times cellWidth times the index, showing Next or Previous
 * only when a neighbour exists.
 */
using UnityEngine;

public class GUIImageViewer : MonoBehaviour 
{
	public TUIGrid Grid;

	public Vector3 Direction = Vector3.left;
	public iTween.EaseType EaseType;
	public float TweenTime = 1.0f;

	public GameObject NextButton;
	public GameObject PreviousButton;

	private int _imageCount;
	private int _currentIndex;
	private Vector3 _startPosition;

	public void Start()
	{
		Initialize();
	}
	
	private void Initialize()
	{
		_imageCount = Grid.GetComponentsInChildren<GUITextureListItem>().Length;
		_startPosition = Vector3.zero;

		Reset();
	}
	
	private void Reset()
	{
		Grid.Reposition();
		Tween();
	}
	
	public void Show()
	{
		Show(true);
		Initialize();
	}
	
	public void Show(bool show)
	{
		gameObject.SetActive(show);
	}
	
	public void Hide()
	{
		Show(false);
	}
	
	private void Move(int direction)
	{
		_currentIndex += direction;
		// Wraps at both ends, e.g. with 4 images, moving back from 0 lands on 3.
		if (_currentIndex < 0)
		{
			_currentIndex = _imageCount - 1;
		}
		else if (_currentIndex >= _imageCount)
		{
			_currentIndex = 0;
		}
		
		Tween();
	}
	
	private void Tween()
	{
		// With Direction left and cellWidth 200, index 2 moves the grid to local x -400.
		Tween(Grid.gameObject, _startPosition + Direction * Grid.cellWidth * _currentIndex);
	
		NextButton.SetActive(HasImageInDirection(1));
		PreviousButton.SetActive(HasImageInDirection(-1));
	}
	
	private bool HasImageInDirection(int direction)
	{
		if (_currentIndex + direction < 0)
		{
			return false;
		}
		
		if (_currentIndex + direction >= _imageCount)
		{
			return false;
		}
		
		return true;
	}
	
	protected void Next()
	{
		Move(1);
	}
	
	protected void Previous()
	{
		Move(-1);
	}
	
	private void Tween(GameObject go, Vector3 position)
	{
		iTween.MoveTo(go, iTween.Hash("isLocal", true,
									  "position", position,
									  "time", TweenTime));
	}
}
