// Stand-in for NGUI's widgets, with the state the game reads and writes.
using UnityEngine;

[AddComponentMenu("NGUI/UI/Widget")]
public class UIWidget : MonoBehaviour { }

[AddComponentMenu("NGUI/UI/Sprite")]
public class UISprite : UIWidget
{
    public string spriteName;
    public float fillAmount = 1;
}

[AddComponentMenu("NGUI/UI/Label")]
public class UILabel : UIWidget
{
    public string text = "";
}

[AddComponentMenu("NGUI/UI/Panel")]
public class UIPanel : MonoBehaviour { }

[AddComponentMenu("NGUI/Interaction/Slider")]
public class UISlider : MonoBehaviour
{
    /// <summary>
    /// A plain field here; NGUI's sliderValue setter also redraws the slider and fires its change
    /// event.
    /// </summary>
    public float sliderValue;
}

[AddComponentMenu("NGUI/UI/Image Button")]
public class UIImageButton : MonoBehaviour { }

[AddComponentMenu("NGUI/UI/Atlas")]
public class UIAtlas : MonoBehaviour { }

[AddComponentMenu("NGUI/Tween/Tween Position")]
public class TweenPosition : MonoBehaviour { }
