/*
 * Shows a single trophy through one of three Animators chosen by its type. ProvideData must come
 * first: it binds the trophy and activates the matching Animator's object. Show then fires the win
 * or fail trigger, or, without animation, sets the graphics' alpha directly.
 */
using UnityEngine;
using UnityEngine.UI;

public class TrophyVisualizer : MonoBehaviour
{ 
    public bool animate = true;
    public float disabledAlpha = 0.3f;

    public Animator time;
    public Animator noDeath;
    public Animator souls;

    public string startWin;
    public string startFail;

    TrophyData trophyData;

    public void ProvideData(TrophyData trophyData)
    {
        this.trophyData = trophyData;

        TrophyGameObject().gameObject.SetActive(true);
    }

    public bool IsCatched()
    {
        return trophyData.Catched();
    }

    public Animator TrophyGameObject()
    {
        switch (trophyData.type)
        {
            case TrophyData.Type.Time:
                return time;
            case TrophyData.Type.DontDie:
                return noDeath;
            case TrophyData.Type.Souls:
                return souls;
        }
        return null;
    }

    public void Show()
    {
        Animator animator = TrophyGameObject();

        // The Animator runs only when animate is set.
        animator.enabled = animate;

        if(animate)
        {
            // The trigger names come from the startWin and startFail fields.
            animator.SetTrigger(IsCatched() ? startWin : startFail);
        }
        else
        {
            MaskableGraphic[] graphics = animator.GetComponentsInChildren<MaskableGraphic>();
            foreach (MaskableGraphic graphic in graphics)
            {
                // An earned trophy is fully opaque and an unearned one uses disabledAlpha, 0.3 by
                // default. RGB stays unchanged, and each graphic is switched on.
                float alpha = IsCatched() ? 1f : disabledAlpha;
                
                graphic.enabled = true;
                graphic.color = new Color(graphic.color.r, graphic.color.g, graphic.color.b, alpha);
            }
        }

    }
}
