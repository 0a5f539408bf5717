using UnityEngine;

namespace LTAnima
{
    // Moves the alpha of the widget on this object by startSpeed per second: from 1 down to 0
    // for a negative speed, from 0 up to 1 for a positive one.
    public class LTAlphaAnima : MonoBehaviour
    {
        public float startSpeed;
        bool isPlaying;
        bool isLoop;

        public void reset()
        {
            GetComponent<UIWidget>().alpha = startSpeed < 0 ? 1f : 0f;
        }

        public void startIntro(bool loop)
        {
            isLoop = loop;
            isPlaying = true;
        }

        void Update()
        {
            if (!isPlaying) return;
            UIWidget widget = GetComponent<UIWidget>();
            widget.alpha = Mathf.Clamp01(widget.alpha + startSpeed * Time.deltaTime);
            if (widget.alpha == 0f || widget.alpha == 1f)
            {
                if (isLoop) reset(); else isPlaying = false;
            }
        }
    }
}
