/*
 * Drives a card's visual effects. Each Animator clip (burn, glow, light, border, drops) is
 * followed by a delayed Invoke that hands the card on to collection or removal, then returns the
 * Animator to Normal and switches it off. FixedUpdate turns the sprite root face-up when an upend
 * is requested, then steps through the wiggles rotations. The component disables itself once
 * neither is pending. Invoke targets are found by method name.
 */
using System.Collections.Generic;
using UnityEngine;

public class Card_Animation : MonoBehaviour
{
    public CardData CD;
    public Vector3[] wiggles;
    public bool upend, wiggle;
    public Animator animator;
    public float burnTime;
    public float glowTime;
    public float lightTime;
    public float borderTime;
    public float dublTime;
    int wiggleStep;
    bool doubleSound;

    public void fUpend()
    {
        // Enabling the component restarts FixedUpdate, which performs the rotation.
        upend = true;
        enabled = true;
    }
    public void fBurnCard()
    {
        animator.enabled = true;
        animator.Play("Burn");
        Invoke("fGoAwayAfterBurn", burnTime);
    }
    public void fGlowCard()
    {
        animator.enabled = true;
        animator.Play("Glow");
        Invoke("fCollectAway", glowTime);
    }
    public void fLightCard()
    {
        animator.enabled = true;
        animator.Play("Light");
        Invoke("fCollectAway", lightTime);
    }
    public void fGreenBorder()
    {
        animator.enabled = true;
        animator.Play("Green");
        Invoke("fContinueAfterBorder", borderTime);
    }
    public void fRedBorder()
    {
        // The collider is switched off for the effect. After borderTime, both fContinueAfterBorder
        // and fGlowCard fire, so the card reactivates and is later sent away through fCollectAway.
        CD.colliderEnabled = false;
        animator.enabled = true;
        animator.Play("Red");
        Invoke("fContinueAfterBorder", borderTime);
        Invoke("fGlowCard", borderTime);
    }
    public void fDropEffects()
    {
        animator.enabled = true;
        // Picks the clip by world index 0 to 4; any other index starts no clip. The Animator
        // resets after four seconds.
        switch (GameSystems.fConvertPackToWorld(Game.packSelect))
        {
            case 0:
                animator.Play("LockDrop"); break;
            case 1:
                animator.Play("LianaDrop"); break;
            case 2:
                animator.Play("IceDrop"); break;
            case 3:
                animator.Play("LavaDrop"); break;
            case 4:
                animator.Play("StoneDrop"); break;
        }
        Invoke("fResetAnimation", 4f);
    }
    public void fDropDubl()
    {
        // Sets the shared dublAnimationEnable flag, which blocks clicks and undo until
        // fCollectDubl clears it after dublTime. The card becomes type N before the clip plays.
        CardStorage.gate.dublAnimationEnable = true;
        CD.type = CardType.N;
        animator.enabled = true;
        animator.Play("DublDrop");
        Invoke("fCollectDubl", dublTime);
        Invoke("fResetAnimation", 1.5f);
    }
    public void fGoAwayAfterBurn()
    {
        CD.CARD_GOAWAY.fGTFO();
    }
    public void fCollectAway()
    {
        // Once the card leaves, each card beneath it drops it from cardsUp and activates if it is
        // now uncovered.
        CD.CARD_COLLECTOR.fCollectAway();
        foreach (CardData card in CD.cardsDown)
        {
            card.cardsUp.Remove(CD);
            card.fRaycast();
        }
        Invoke("fResetAnimation", 0.5f);
    }
    public void fCollectDubl()
    {
        CD.CARD_COLLECTOR.fCollectCard();
        CD.CARD_COLLECTOR.fAddBonus();
        CD.CARD_COLLECTOR.fCollect();
        CardStorage.gate.dublAnimationEnable = false;
    }
    public void fContinueAfterBorder()
    {
        // Reactivates the card through the active setter, including its value reroll and upend,
        // then resets the Animator.
        CD.active = true;
        fResetAnimation();
    }
    public void fResetAnimation()
    {
        animator.Play("Normal");
        // Leaves two seconds in Normal before the Animator is disabled.
        Invoke("fDisabledAnimator", 2f);
    }
    public void fEnabledAnimator()
    {
        animator.enabled = true;
    }
    public void fDisabledAnimator()
    {
        animator.enabled = false;
    }
    public void fWiggle()
    {
        // Restarts the wiggle from its first target.
        wiggleStep = 0;
        wiggle = true;
        enabled = true;
    }
    void FixedUpdate()
    {
        // After load only, each physics step turns the sprites at most Const.moveSpeed degrees
        // toward identity. D cards play a world-specific sound once, guarded by doubleSound.
        if (upend && LevelLoader.loaded)
        {
            if (CD.spritesTransform.localRotation != Quaternion.Euler(0, 0, 0))
            {
                CD.spritesTransform.localRotation = Quaternion.RotateTowards(CD.spritesTransform.localRotation, Quaternion.Euler(0, 0, 0), Const.moveSpeed);
                if (CD.type == CardType.D && !doubleSound)
                {
                    doubleSound = true;
                    switch (GameSystems.fConvertPackToWorld(Game.packSelect))
                    {
                        case 0:
                            AudioManager.fPlaySound(AudioKey.sound17);
                            break;
                        case 1:
                            AudioManager.fPlaySound(AudioKey.sound23);
                            break;
                        case 2:
                            AudioManager.fPlaySound(AudioKey.sound24);
                            break;
                        case 3:
                            AudioManager.fPlaySound(AudioKey.sound26);
                            break;
                        case 4:
                            AudioManager.fPlaySound(AudioKey.sound29);
                            break;
                    }
                }
            }
            else
            {
                // The upend is done. The component stays on only if a wiggle is waiting.
                upend = false;
                if(!wiggle)
                {
                    enabled = false;
                }
            }
        }
        // Wiggle waits for an upend to finish, then steps through each target rotation in turn;
        // the component stops only when neither upend nor wiggle remains.
        if(wiggle && !upend && wiggleStep < wiggles.Length && LevelLoader.loaded)
        {
            if (CD.spritesTransform.localRotation != Quaternion.Euler(wiggles[wiggleStep].x, wiggles[wiggleStep].y, wiggles[wiggleStep].z))
            {
                // Each step turns at most Const.rotateSpeed degrees. Unity's quaternion equality
                // allows a small tolerance, and reaching the target moves on to the next one.
                CD.spritesTransform.localRotation = Quaternion.RotateTowards(CD.spritesTransform.localRotation, Quaternion.Euler(wiggles[wiggleStep].x, wiggles[wiggleStep].y, wiggles[wiggleStep].z), Const.rotateSpeed);
            }
            else
            {
                wiggleStep++;
            }
        }
        else
        {
            // Also reached when every wiggle step is done or before load. With no upend pending,
            // the wiggle flag and the component are both switched off.
            if (!upend)
            {
                wiggle = false;
                enabled = false;
            }
        }
    }
}
