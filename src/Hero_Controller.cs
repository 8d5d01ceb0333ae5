/*
 * Shows a hero's description window once the pointer has rested on it for time seconds, and hides
 * it on exit or disable. The text uses keyUpdate when the shop item at index has been bought, and
 * key otherwise.
 */
using UnityEngine;
using TMPro;

public class Hero_Controller : MonoBehaviour
{
    public int index;
    public GameObject windowAbout;
    public float time;
    public TextMeshProUGUI textAbout;
    public string key, keyUpdate;
    bool veiw;

    private void Start()
    {
        if (Game.boughtShopItem[index])
        {
            textAbout.text = Localizator.fGetText(keyUpdate);
        }
        else
        {
            textAbout.text = Localizator.fGetText(key);
        }
    }

    void fVeiw()
    {
        // The text is set again here, so a purchase made after Start is reflected.
        if (Game.boughtShopItem[index])
        {
            textAbout.text = Localizator.fGetText(keyUpdate);
        }
        else
        {
            textAbout.text = Localizator.fGetText(key);
        }

        // If the pointer left before the delayed call, veiw is false, so the window stays hidden
        // and no sound plays.
        if(veiw)
            AudioManager.fPlaySound(AudioKey.sound52);
        windowAbout.SetActive(veiw);
    }
    private void OnMouseEnter()
    {
        veiw = true;
        // A call still pending from an earlier hover is dropped, so the window waits the full time.
        CancelInvoke();
        Invoke("fVeiw", time);
    }
    private void OnMouseExit()
    {
        veiw = false;
        windowAbout.SetActive(false);
    }

    private void OnDisable()
    {
        veiw = false;
        windowAbout.SetActive(false);
    }
}
