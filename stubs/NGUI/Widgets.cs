// Stand-in for NGUI's widgets (UIWidget, UILabel, UISprite, UITexture, UIAtlas, UIButton, UISlider, UIScrollView, UIGrid).
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public int depth;
    public int width = 100;
    public int height = 100;

    public float alpha { get { return color.a; } set { Color c = color; c.a = value; color = c; } }

    public void SetDimensions(int w, int h) { width = w; height = h; }

    /// <summary>
    /// Empty here, while NGUI's version snaps the widget to whole pixels.
    /// </summary>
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
}

public class UIProgressBar : MonoBehaviour
{
    float mValue = 1f;

    public float value { get { return mValue; } set { mValue = System.Math.Clamp(value, 0f, 1f); } }
}

public class UISlider : UIProgressBar { }

public class UIScrollView : MonoBehaviour
{
    /// <summary>
    /// Does nothing here, while NGUI's version scrolls the view back to its start.
    /// </summary>
    public void ResetPosition() { }
}

public class UIGrid : MonoBehaviour
{
    public float cellWidth = 200f;

    public void Reposition()
    {
        for (int i = 0; i < transform.childCount; i++)
            transform.GetChild(i).localPosition = new Vector3(i * cellWidth, 0f, 0f);
    }
}
