/*
 * Slides toward its card. On arrival it plays its animation and sound, wiggles the card, gives the
 * card a new random value, and destroys itself 1.5 s later.
 */
using UnityEngine;

public class Rock : MonoBehaviour {
    public Animator animator;
    public Vector3 finishPosition;
    public float speed;
    public CardData CD;
    

	void Update () {
        if(transform.localPosition != CD.transform.localPosition)
        {
            transform.localPosition = Vector3.MoveTowards(transform.localPosition, CD.transform.localPosition, speed);
        }
        else
        {
            animator.enabled = true;
            animator.Play("rock");
            AudioManager.fPlaySound(AudioKey.sound36);
            CD.CARD_ANIMATION.fWiggle();
            CD.value = Randomizer.fGetRandomCardValue();
            // Turning the component off stops Update, so the arrival steps run only once.
            this.enabled = false;
            Invoke("fDestroy", 1.5f);
        }
    }

    void fDestroy()
    {
        Destroy(this.gameObject);
    }
}
