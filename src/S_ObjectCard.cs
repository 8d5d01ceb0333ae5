/*
 * On click, once the level is loaded and no window is open, an unlocked card is passed with its
 * sprite to CardStorage.fRemoveTypeS and this object is destroyed; the card's collector is then
 * called in every case.
 */
using UnityEngine;

public class S_ObjectCard : MonoBehaviour {
    public CardData CD;
    public SpriteRenderer image;

    private void OnMouseDown()
    {
        if (State.anyWindowsActive)
        {
            return;
        }
        if (LevelLoader.loaded == false)
        {
            return;
        }

        if (CD.unlocked)
        {
            CardStorage.fRemoveTypeS(CD.gameObject, image.sprite);
            Destroy(this.gameObject);
        }

        if(!CD.CARD_COLLECTOR.fContinueAfterMouseDown())
        {
            return;
        }
    }
}
