using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Class that defines lifes count and shows it on the screen
/// </summary>
public class LifeController : MonoBehaviour
{
    public Text lifes;                                  // Life count text
    public Text time;                                   // Timer for regain the lifes
    public GameObject lifesObject;                      // Need to deny display lifes on the scean,
                                                        // if this feature isn`t open for player

    public bool updatingLifes;                          // Is timer dispaly updating used

	// Use this for initialization
	void Start ()
	{
	    // When lives are off, gate is never set, so LifeController.gate stays null for other
	    // callers.
	    if (Status.useLifes)
	    {
	        gate = this;

            // Show lifes count in the screenn
	        fShowLifes();

            // Start updating timer, if display is updating used
	        if (updatingLifes)
	        {
                // Runs four times a second starting at once, so the countdown text is never more
                // than a quarter second out of date.
                InvokeRepeating("fUpdateLifes", 0f, 0.25f);
	        }
        }
	    else
	    {
            // If feature isn`t open, deny display lifes on the scene
	        lifesObject.SetActive(false);
        }
	}

    /// <summary>
    /// Method making recording format of life timer and shows it on the screen
    /// </summary>
    void fUpdateLifes()
    {
        // Checks if timer doesn`t showing while player has maximum lifes count
        if (Game.lifes < Game.lifesMax)
        {
            // Example: 00:04:37.1234567 becomes 04:37.1234567 after dropping three characters,
            // then 04:37 after keeping five, so the hour part is never shown.
            string nextLife = "" + (Game.newLifeDate - DateTime.Now);

            nextLife = nextLife.Remove(0, 3);

            time.text = nextLife.Remove(5);
        }
        else
        {
            time.text = string.Empty;
        }

        // Show life and check is player has to obtain new life
        fShowLifes();
        // The check comes after the display refresh, so a life gained here shows on this tick
        // because fCheckTimeOfNewLife calls fShowLifes itself.
        fCheckTimeOfNewLife();
    }

    #region Adding and removing lifes

    /// <summary>
    /// Method to check if the time passed in game at least the player expecting to obtain a new life in recording

	/// and player has less lifes count than allowed.
    /// </summary>
    void fCheckTimeOfNewLife()
    {
        // If player has lifes less than 5, we have to check time between past time and future to have new life.
        if (DateTime.Now >= Game.newLifeDate && Game.lifes < Game.lifesMax)
        {
            // Increment player lifes
            Game.lifes++;
            // Show new lifes count
            fShowLifes();
        }

        // This runs after any increment, so the next deadline is chosen using the lives count that
        // has just been raised.
        fSetTimeOfNewLife();
    }

    /// <summary>
    /// Method for removing player`s life
    /// </summary>
    public void fDecrementLife()
    {
        // If we have less than five lifes we have to add time to get new life
        Game.lifes--;
        // The count is not clamped and may fall to zero or below.
        fShowLifes();

        if (Game.lifes < Game.lifesMax && Game.lifes > 0)
        {
            // The restore delay is taken from lifeRestoreTime by the remaining lives count, so
            // that table needs at least lifesMax entries; at zero lives the deadline is left
            // unchanged.
            Game.newLifeDate = DateTime.Now.Add(Game.lifeRestoreTime[Game.lifes]);
        }

        // The shop data is saved before the file write, so the new count and deadline are kept on
        // disk.
        ProfilerSaver.fSaveShop();
        ProfilerSaver.fSaveFile();
    }
    #endregion
    
    /// <summary>
    /// Method displaying current lifes count
    /// </summary>
    public void fShowLifes()
    {
        if (lifes != null)
        {
            lifes.text = Game.lifes + "";
        }
    }

    /// <summary>
    /// Method setting to regain lifes time
    /// </summary>
    void fSetTimeOfNewLife()
    {
        // If lifes count less than 5 and time passed then we have to get new life
        if (DateTime.Now >= Game.newLifeDate && Game.lifes < Game.lifesMax)
        {
            // Set new time to regain life 
            Game.newLifeDate = DateTime.Now.Add(Game.lifeRestoreTime[Game.lifes]);
            // Saving happens only when a new deadline is set, not on every timer tick.
            ProfilerSaver.fSaveShop();
            ProfilerSaver.fSaveFile();
        }
    }
    
    // Hot link to current class, using `Singleton` pattern for getting class component where class doesn`t been done
    public static LifeController gate;
}
