// Stand-in for NGUI's widgets: only the members that the scripts call. Not NGUI.
using UnityEngine;

public class UISprite : MonoBehaviour { public float fillAmount = 1f; }
public class UILabel : MonoBehaviour { public string text; }
public class UIToggle : MonoBehaviour { public bool isChecked; }
