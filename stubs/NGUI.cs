// Stands in for NGUI, the UI plugin: only the label members the scripts use. A label keeps what
// it is given; nothing is drawn.
using UnityEngine;

public class UIFont : MonoBehaviour
{
}

public class UIWidget : MonoBehaviour
{
	public enum Pivot
	{
		Left,
		Center,
		Right,
	}

	public Color color = Color.white;
	public Pivot pivot = Pivot.Center;
}

public class UILabel : UIWidget
{
	public string text = "";
	public UIFont font;
}
