using UnityEngine;

/// <summary>
/// The main menu that Game drives: setting IsVisible scales it in or out over animationTime, and
/// AnimationDone is raised when that ends.
/// </summary>
public class MainMenu : MonoBehaviour
{
    public event System.EventHandler AnimationDone;

    [HideInInspector]
    public bool inAnimation;

    public float animationTime = 0.5f;

    private bool isVisible;
    private float animationStart;

    public bool IsVisible
    {
        get
        {
            return this.isVisible;
        }
        set
        {
            this.isVisible = value;
            this.animationStart = Time.time;
            this.inAnimation = true;
        }
    }

    /// <summary>
    /// Called by the menu's buttons with "Play", "Options" or "Exit"; Game acts on the state once
    /// the menu has hidden.
    /// </summary>
    public void Select(string state)
    {
        Game.Current.state = state;
        Game.Current.showMainMenu = false;
    }

    // Update is called once per frame
    private void Update()
    {
        if (!this.inAnimation)
            return;

        // Scales from 0 to 1 when showing and from 1 to 0 when hiding.
        float t = Mathf.Clamp01((Time.time - this.animationStart) / this.animationTime);
        this.transform.localScale = Vector3.one * (this.isVisible ? t : 1 - t);

        if (t >= 1)
        {
            this.inAnimation = false;
            if (this.AnimationDone != null)
                this.AnimationDone(this, System.EventArgs.Empty);
        }
    }
}
