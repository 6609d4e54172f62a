// Stand-in for NGUI's widgets: only the members this project calls.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public float alpha = 1f;
}

public class UILabel : UIWidget
{
	public string text;
}
