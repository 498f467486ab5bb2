// Stand-in for NGUI's widgets: only the members the menu reads and sets.
using UnityEngine;

public class UILabel : MonoBehaviour { public string text; }

public class UIButton : MonoBehaviour { public bool isEnabled = true; }

public class UIPanel : MonoBehaviour { public float alpha = 1; }

public class UISlider : MonoBehaviour { public float value; }
