/*
 * A coin that plays a sound on spawn, turns its tail along its path, and moves toward
 * finishPosition by speed each physics step. On arrival it leaves CointCreator's list, adds its
 * cost to the level money, and destroys itself.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelCoin : MonoBehaviour
{
    public GameObject tayle;
    public Vector3 finishPosition;
    public float speed;
    public int cost;
    // Start is called before the first frame update
    void Start()
    {
        AudioManager.fPlaySound(AudioKey.sound43);
        double startX = transform.localPosition.x;
        double startY = transform.localPosition.y;

        double finishX = finishPosition.x;
        double finishY = finishPosition.y;

        double angle = System.Math.Atan2(startY - finishY, startX - finishX) / System.Math.PI * 180.0;
        angle = 360 - angle;
        tayle.transform.localEulerAngles = new Vector3((float)angle, 90, 90);
    }

    /// <summary>
    /// Moving in FixedUpdate makes speed a distance per physics step rather than per rendered
    /// frame.
    /// </summary>
    void FixedUpdate()
    {
        // MoveTowards never overshoots, so the coin lands exactly on finishPosition and pays out
        // once.
        if (transform.localPosition != finishPosition)
        {
            transform.localPosition = Vector3.MoveTowards(transform.localPosition, finishPosition, speed);
        }
        else
        {
            CointCreator.gate.coins.Remove(gameObject);
            Money.gate.money += cost;
            Destroy(gameObject);
        }
    }
}
