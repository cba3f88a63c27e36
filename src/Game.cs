/*
 * Drives the main menu from showMainMenu and a state string. Update shows or hides the menu when
 * showMainMenu differs from its visibility, opens it once after two seconds, and toggles it on the
 * Menu or M key. When the menu's animation ends, the handler deactivates a hidden menu and acts on
 * state.
 */
using UnityEngine;

public class Game : MonoBehaviour 
{
    /// <summary>
    /// Set by the constructor, so it points to the most recently constructed Game.
    /// </summary>
    public static Game Current;
    public MainMenu mainMenu;
    public bool showMainMenu;

    public string state = "MainMenu";

    private bool firstMenu = true;
    public Game()
    {
        Game.Current = this;
    }
	// Use this for initialization
	void Start () 
    {
        mainMenu.AnimationDone += MainMenu_AnimationDone;
	}

    void MainMenu_AnimationDone(object sender, System.EventArgs e)
    {
        // When the menu finishes hiding, its object is deactivated.
        if (!showMainMenu)
        {
            mainMenu.gameObject.SetActive(false);
        }
        if (state == "Play")
            Debug.Log("Play");
        else if (state == "Options")
            Debug.Log("Options");
        else if (state == "Exit")
            Application.Quit();

    }
	
	// Update is called once per frame
	void Update () 
    {
        // When showing, the object is activated before IsVisible is set; when hiding, it stays
        // active until MainMenu_AnimationDone deactivates it.
        if (this.showMainMenu != this.mainMenu.IsVisible)
        {
            if (this.showMainMenu)
                this.mainMenu.gameObject.SetActive(true);
            this.mainMenu.IsVisible = this.showMainMenu;

        }

	    if (this.firstMenu && Time.time > 2)
        {
            this.firstMenu = false;
            if (!showMainMenu)
            {
                showMainMenu = true;
            }
            
        }
        if (Input.GetKeyDown(KeyCode.Menu) || Input.GetKeyDown(KeyCode.M))
        {
            // Key presses are ignored while the menu animates, and opening resets state to
            // "MainMenu".
            if (!mainMenu.inAnimation)
            {
                if (!showMainMenu)
                {
                    state = "MainMenu";
                }
                showMainMenu = !showMainMenu;
            }
        }
	}
}
