// Stand-in for 2D Toolkit (tk2d): plain buttons, text, toggle, text input, sprite and camera,
// with only what the game's scripts and the player use. A click is the player's Click().
using UnityEngine;

public class tk2dUIItem : MonoBehaviour
{
	public event System.Action OnClick;
	public virtual void Click() { OnClick?.Invoke(); }
}

public class tk2dUIToggleButton : tk2dUIItem
{
	public bool IsOn;
	public override void Click() { IsOn = !IsOn; base.Click(); }
}

public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";
}

public class tk2dUITextInput : MonoBehaviour
{
	public string Text = "";
}

public class tk2dSpriteDefinition
{
	public Bounds untrimmedBounds;
	public Bounds GetUntrimmedBounds() { return untrimmedBounds; }
}

public class tk2dSprite : MonoBehaviour
{
	public tk2dSpriteDefinition CurrentSprite = new tk2dSpriteDefinition();
}

public class tk2dCamera : MonoBehaviour
{
	public static tk2dCamera Instance;
	public Rect ScreenExtents;
	void Awake() { Instance = this; }
}
