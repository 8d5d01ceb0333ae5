/*
 * Drives the object that follows the cursor while its card is in use. A right-click or any open
 * window hands the card back as type S. fPlayAnim plays the world's action animation, its sound
 * follows 1.5 s later, and 0.3 s after that every type C card gets a drop effect and becomes type
 * N.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class S_Object : MonoBehaviour {
    public CardData CD;
    public SpriteRenderer spriteRenderer;
    public Animator anim;

    public void fPlayAnim()
    {
        // Flattens z before the animation starts, so the object sits at local depth 0.
        Normolize();
        anim.enabled = true;
        anim.Play("Object_Action_"+ GameSystems.fConvertPackToWorld(Game.packSelect));
        Invoke("fPlayAudio", 1.5f);
        CD.s_ObjectEnable = false;
        Destroy(CD.s_Object);
        Cursor.visible = true;
        // Turning this component off ends the cursor following and the checks in Update.
        this.enabled = false;
    }

    public void fPlayAudio()
    {
        switch(GameSystems.fConvertPackToWorld(Game.packSelect))
        {
            case 0:
                AudioManager.fPlaySound(AudioKey.sound22);
                break;
            case 1:
                AudioManager.fPlaySound(AudioKey.sound20);
                break;
            case 2:
                AudioManager.fPlaySound(AudioKey.sound25);
                break;
            case 3:
                AudioManager.fPlaySound(AudioKey.sound27);
                break;
            case 4:
                AudioManager.fPlaySound(AudioKey.sound32);
                break;
            default:
                break;
        }
        StartCoroutine(fPlayAnimCard());
    }

    public IEnumerator fPlayAnimCard()
    {
        yield return new WaitForSeconds(0.3f);
        // Each card in CardStorage.typeC gets the drop effect and is switched to type N.
        foreach (CardData cd in CardStorage.typeC)
        {
            cd.CARD_ANIMATION.fDropEffects();
            cd.type = CardType.N;
        }
    }

    void Update () {
        if (State.anyWindowsActive)
        {
            fRemove();
            return;
        }
        // A right-click cancels the object, just as an open window does.
        if (Input.GetMouseButtonDown(1))
        {
            fRemove();
            return;
        }
        // The point from ScreenToWorldPoint lies at the camera's depth, so Normolize sets local z
        // back to 0 each frame.
        transform.position = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        Normolize();
    }

    void Normolize()
    {
        transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, 0);
    }

    /// <summary>
    /// Returns the card to type S, registers it with CardStorage again, calls
    /// CardStorage.gate.fRemoveSObject and shows the cursor.
    /// </summary>
    public void fRemove()
    {
        CD.s_ObjectEnable = false;
        CD.type = CardType.S;
        CardStorage.fAddTypeS(CD.gameObject);
        CardStorage.gate.fRemoveSObject();
        Cursor.visible = true;
    }
}
