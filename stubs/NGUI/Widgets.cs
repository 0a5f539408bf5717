// Stand-in for NGUI's widgets (UIWidget, UILabel, UISprite, UITexture, UIAtlas, UIButton, UISlider, UIScrollView).
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public int depth;
    public int width = 100;
    public int height = 100;

    public float alpha { get { return color.a; } set { Color c = color; c.a = value; color = c; } }

    public void SetDimensions(int w, int h) { width = w; height = h; }

    public virtual void MakePixelPerfect() { }
}

public class UIBasicSprite : UIWidget
{
    float mFillAmount = 1f;

    public float fillAmount { get { return mFillAmount; } set { mFillAmount = System.Math.Clamp(value, 0f, 1f); } }
}

public class UIAtlas : MonoBehaviour { }

public class UISprite : UIBasicSprite
{
    public UIAtlas atlas;
    public string spriteName;
}

public class UITexture : UIBasicSprite
{
    public Texture mainTexture;
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UIButtonColor : MonoBehaviour { }

public class UIButton : UIButtonColor
{
    public string normalSprite;
    public bool isEnabled = true;
}

public class UIProgressBar : MonoBehaviour
{
    float mValue = 1f;

    public float value { get { return mValue; } set { mValue = System.Math.Clamp(value, 0f, 1f); } }
}

public class UISlider : UIProgressBar { }

public class UIScrollView : MonoBehaviour
{
    public void ResetPosition() { }
}
