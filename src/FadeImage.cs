/*
 * Fades a UI Image in or out by rewriting only its alpha, keeping the RGB captured in CoreAwake.
 * FadeInAction and FadeOutAction arrive through global action handlers, and each one sets the end
 * of the single shared fadeTimer and raises a flag. CoreUpdate then advances the timer, maps its
 * progress to alpha and clears the flag once the timer completes. A fade-out always preempts a
 * fade-in, while a fade-in is ignored during any fade.
 */
using Framework;
using Framework.Utility;
using UnityEngine;
using UnityEngine.UI;

public class FadeImage : CoreBehaviour
{
    public Image panel;
    public GameObject visual;
    public float time;
    public UnityTimer fadeTimer;

    private Color color;
    private bool fadeIn;
    private bool fadeOut;
    private Renderer visualRenderer;

    protected override void CoreAwake()
    {
        fadeTimer = new UnityTimer(time, false);
       this.AddGlobalActionHandler<FadeInAction>(this, FadeIn);
       this.AddGlobalActionHandler<FadeOutAction>(this, FadeOut);
       
        panel = GetComponent<Image>();
        color = panel.color;
    }

    protected override void CoreUpdate()
    {
        if (fadeIn && !fadeOut)
        {
            fadeTimer.Advance();
            if (panel != null)
            {
                // Alpha is current/end, so with an end of 3 and a current of 1.5 the panel sits at
                // alpha 0.5.
                panel.color = new Color(color.r, color.g, color.b, fadeTimer.GetCurrent() / fadeTimer.GetEnd());
            }
            if (fadeTimer.IsComplete())
            {
                fadeTimer.Reset();
                fadeIn = false;
            }
        }

        if (fadeOut)
        {
            fadeTimer.Advance();
            if (panel != null)
            {
                panel.color = new Color(color.r, color.g, color.b, 1f - fadeTimer.GetCurrent() / fadeTimer.GetEnd());
            }
            if (fadeTimer.IsComplete())
            {
                fadeTimer.Reset();
                fadeOut = false;
            }
        }
    }

    private void FadeIn(FadeInAction action)
    {
        if (!fadeIn && !fadeOut)
        {
            fadeTimer.SetEnd(action.time);
            fadeIn = true;
            fadeOut = false;
        }
    }

    private void FadeOut(FadeOutAction action)
    {
        // The timer is not reset here, so a fade-out that cuts into a fade-in starts from the
        // elapsed value that fade had reached.
        if (!fadeOut)
        {
            fadeTimer.SetEnd(action.time);
            fadeOut = true;
            fadeIn = false;
        }
    }

    public class FadeInAction : CoreAction
    {
        public float time;

        public FadeInAction(float time)
        {
            this.time = time;
        }
    }

    public class FadeOutAction : CoreAction
    {
        public float time;

        public FadeOutAction(float time)
        {
            this.time = time;
        }
    }
}
