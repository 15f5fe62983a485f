// Stand-in for the NGUI toolkit: the widgets the game's scripts read and set. Nothing is drawn;
// each keeps the state that scripts and the host read.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = string.Empty;
	public Color gradientTop = Color.white;
	public Color gradientBottom = Color.white;
}

public class UISprite : MonoBehaviour
{
	public string spriteName = string.Empty;
	public Color color = Color.white;
}

public class UIButton : MonoBehaviour
{
	public Color defaultColor = Color.white;

	/// <summary>Gives the button's sprite its default colour.</summary>
	public void UpdateColor(bool shouldBeEnabled, bool immediate)
	{
		UISprite sprite = GetComponent<UISprite>();
		if (sprite != null)
		{
			sprite.color = defaultColor;
		}
	}
}

public class UISlider : MonoBehaviour
{
	public float value;
}

public class UIScrollBar : MonoBehaviour
{
	public float value;
}

/// <summary>The camera's input filter: only objects on these layers get events.</summary>
public class UICamera : MonoBehaviour
{
	public LayerMask eventReceiverMask = -1;
}

public static class NGUITools
{
	/// <summary>The enabled camera whose culling mask holds the layer.</summary>
	public static Camera FindCameraForLayer(int layer)
	{
		foreach (Camera c in Camera.allCameras)
		{
			if ((c.cullingMask & (1 << layer)) != 0)
			{
				return c;
			}
		}
		return null;
	}

	/// <summary>The first T on the object or one of its parents.</summary>
	public static T FindInParents<T>(GameObject go) where T : class
	{
		for (Transform t = go == null ? null : go.transform; t != null; t = t.parent)
		{
			T c = t.GetComponent<T>();
			if (c != null)
			{
				return c;
			}
		}
		return null;
	}
}
