// Replacement for the NGUI user-interface kit, the members the leaderboard calls: labels, sprites,
// buttons, a grid that lays its children out in a column, a scroll view, a position tween that
// calls onFinished at its end, and NGUITools.AddChild. Written from its callers.
using UnityEngine;
using UnityEngine.Events;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UI2DSprite : UIWidget
{
	public Sprite sprite2D;
}

public class UIAtlas : MonoBehaviour { }

public class UISprite : UIWidget
{
	public UIAtlas atlas;
	public string spriteName;
}

public class UIButton : MonoBehaviour
{
	public bool isEnabled = true;
}

public class UIScrollView : MonoBehaviour
{
	Vector3 startPosition;

	void Awake()
	{
		startPosition = transform.localPosition;
	}

	/// <summary>Scrolls back to the start.</summary>
	public void ResetPosition()
	{
		transform.localPosition = startPosition;
	}
}

public class UIGrid : MonoBehaviour
{
	public float cellHeight = 100;

	/// <summary>Lays the children out in a column, cellHeight apart, from the top.</summary>
	public void Reposition()
	{
		int row = 0;
		foreach (Transform child in transform)
			child.localPosition = new Vector3(0, -cellHeight * row++, 0);
	}
}

/// <summary>Moves its object between from and to over duration, then calls onFinished.</summary>
public class TweenPosition : MonoBehaviour
{
	public Vector3 from;
	public Vector3 to;
	public float duration = 1;
	public UnityEvent onFinished = new UnityEvent();
	float factor;
	int direction;

	public void PlayForward() => direction = 1;
	public void PlayReverse() => direction = -1;

	void Update()
	{
		if (direction == 0) return;
		factor = Mathf.Clamp01(factor + direction * Time.deltaTime / duration);
		transform.localPosition = Vector3.Lerp(from, to, factor);
		if (factor > 0 && factor < 1) return;
		direction = 0;
		onFinished.Invoke();
	}
}

public static class NGUITools
{
	/// <summary>Instantiates the prefab under parent.</summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		var child = Object.Instantiate(prefab);
		child.transform.SetParent(parent.transform, false);
		child.transform.localPosition = Vector3.zero;
		child.transform.localScale = Vector3.one;
		return child;
	}
}
