/*
 * Shows the current background sprite, picked by GameSystems.fGetCurrentBack(), on the UI Image,
 * the SpriteRenderer or both, depending on which is assigned; Map_Systems calls fSetBackground
 * again after a pack is chosen.
 */
using UnityEngine;
using UnityEngine.UI;

public class BackgroundController : MonoBehaviour
{
    public Image background;
    public SpriteRenderer background2;
    public Sprite[] backgroundList;

    private void Start()
    {
        fSetBackground();
    }

    public void fSetBackground()
    {
        // Errors such as an index beyond backgroundList are swallowed, and the previous sprite
        // stays.
        try
        {
            if (background != null)
            {
                background.sprite = backgroundList[GameSystems.fGetCurrentBack()];
            }

            if(background2 != null)
            {
                background2.sprite = backgroundList[GameSystems.fGetCurrentBack()];
            }
        }
        catch
        {

        }
    }
}
