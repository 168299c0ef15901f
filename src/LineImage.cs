/*
 * Stretches a UI image into a colored bar placed at a start point and turned toward an end point.
 */
using UnityEngine;
using UnityEngine.UI;

public class LineImage : MonoBehaviour
{
	/// <summary>
	/// sizeDelta takes height as its x and width as its y.
	/// </summary>
	public void Setinfo(Vector3 startPosition, Vector3 endPosition, float height, float width, Color color)
	{
		base.transform.position = startPosition;
		Transform t = base.transform;
		Vector3 targetPos = endPosition;
		Vector3 up = Vector2.right;
		TransformExtensions.LookAt2D(t, targetPos, up);
		this.rectTransform.sizeDelta = new Vector2(height, width);
		this.Image.color = color;
	}

	[SerializeField]
	private Image Image;

	[SerializeField]
	private RectTransform rectTransform;
}
