using UnityEngine;

/// <summary>
/// A label in the game world, drawn by the TextMesh and renderer on this object.
/// </summary>
public class TextScript : MonoBehaviour
{
	private TextMesh textMesh;
	private Renderer textRenderer;
	private int baseFontSize;

	void Awake()
	{
		textMesh = GetComponent<TextMesh>();
		textRenderer = GetComponent<Renderer>();
		baseFontSize = textMesh.fontSize;
	}

	public void setSortingLayer(string layerName)
	{
		textRenderer.sortingLayerName = layerName;
	}

	public void setSortingOrder(int order)
	{
		textRenderer.sortingOrder = order;
	}

	public void setText(string text)
	{
		textMesh.text = text;
	}

	// Scales the size set in the inspector, so repeated calls do not compound.
	public void setFontSizeByScale(float scale)
	{
		textMesh.fontSize = (int)(baseFontSize * scale);
	}

	public void SetFontColor(Color color)
	{
		textMesh.color = color;
	}
}
