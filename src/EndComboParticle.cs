/*
 * Moves a particle in its parent's space toward finishPosition by speed units each frame, with its
 * tail turned along the path. On arrival it refreshes the bonus text and destroys itself.
 */
using UnityEngine;

public class EndComboParticle : MonoBehaviour
{
    public GameObject tayle;
    public Vector3 finishPosition;
    public float speed;
    // Start is called before the first frame update
    void Start()
    {
        double startX = transform.localPosition.x;
        double startY = transform.localPosition.y;

        double finishX = finishPosition.x;
        double finishY = finishPosition.y;

        // The angle points from the finish back to the start in degrees and is then mirrored as
        // 360 minus it; a start directly right of the finish gives 0, which becomes 360.
        double angle = System.Math.Atan2(startY - finishY, startX - finishX) / System.Math.PI * 180.0;
        angle = 360 - angle;
        tayle.transform.localEulerAngles = new Vector3((float)angle, 90, 90);
    }

    // Update is called once per frame
    void Update()
    {
        if (transform.localPosition != finishPosition)
        {
            // MoveTowards never overshoots, so the position lands on finishPosition and the else
            // branch runs.
            transform.localPosition = Vector3.MoveTowards(transform.localPosition, finishPosition, speed);
        }
        else
        {
            Bonus.gate.fUpdateBonusText();
            Destroy(gameObject);
        }            
    }
}
