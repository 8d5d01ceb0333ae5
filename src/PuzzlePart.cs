/*
 * One draggable piece of the jigsaw minigame. PuzzlesController.Awake broadcasts AwakePuzzzles,
 * which records the piece's start position and adds it to the controller's list, and the
 * controller then scatters the pieces. A drag runs from OnMouseDown through Update to OnMouseUp.
 * Once released, the piece snaps home when its trigger overlaps an object with its own name, and
 * then reports to PuzzlesController.fValidate. Most input is ignored while any window is open or
 * active, and until the controller is ready.
 */
using UnityEngine;
using UnityEngine.UI;

public class PuzzlePart : MonoBehaviour
{
    public bool done;
    public Vector2 basePosition;
    public Vector2 offset;

    public Vector3 target;

    public SpriteRenderer spriteRenderer;
    public Image image;
    public PolygonCollider2D plygonCollider;
    public bool move;

    public GameObject light;

    public Vector3 position
    {
        get
        {
            return transform.position;
        }
        set
        {
            transform.position = value;
        }
    }

    private void AwakePuzzzles()
    {
        // The position at broadcast time is the solved spot the piece snaps back to.
        basePosition = transform.position;
        plygonCollider = transform.GetComponent<PolygonCollider2D>();
        PuzzlesController.gate.puzzles.Add(this); 
    }

    private void OnMouseDown()
    {
        if (State.anyWindowsOpen())
        {
            return;
        }
        if (State.anyWindowsActive)
        {
            return;
        }

        if (done)
        {
            return;
        }

        if (!PuzzlesController.gate.ready)
        {
            return;
        }

        // Keeping the gap between piece and cursor lets the piece follow the mouse without its
        // centre jumping to the pointer.
        offset = transform.position - Camera.main.ScreenToWorldPoint(Input.mousePosition);
        move = true;
        PuzzlesController.gate.move = move;
        // Sorting order 1 while dragged, 0 when loose and -1 when placed keeps a dragged piece
        // above the rest and placed pieces below; SetAsLastSibling does the same for the UI draw
        // order.
        spriteRenderer.sortingOrder = 1;
        gameObject.transform.SetAsLastSibling();

        AudioManager.fPlaySound(AudioKey.sound48);
    }

    private void OnMouseEnter()
    {
        if (State.anyWindowsOpen())
        {
            return;
        }
        if (State.anyWindowsActive)
        {
            return;
        }

        if (!PuzzlesController.gate.ready)
        {
            return;
        }

        // While this piece is being dragged its highlight stays on; while another piece is
        // dragged, hovering does not light this one.
        if(move)
        {
            light.SetActive(true);
            return;
        }

        if(PuzzlesController.gate.move && !move)
        {
            light.SetActive(false);
            return;
        }

        if (light != null)
        {
            light.SetActive(true);
        }
    }

    private void OnMouseExit()
    {
        if (State.anyWindowsOpen())
        {
            return;
        }
        if (State.anyWindowsActive)
        {
            return;
        }

        if (!PuzzlesController.gate.ready)
        {
            return;
        }

        if (move)
        {
            return;
        }

        if (PuzzlesController.gate.move && !move)
        {
            light.SetActive(false);
            return;
        }

        if (light != null)
        {
            light.SetActive(false);
        }
    }

    private void OnMouseUp()
    {
        // There are no guards here, so a release always ends the drag and clears the controller's
        // move flag.
        move = false;
        PuzzlesController.gate.move = move;
        if(done)
        {
            spriteRenderer.sortingOrder = -1;
        }
        else
        {
            spriteRenderer.sortingOrder = 0;
        }
    }

    private void Update()
    {
        if (move && Input.GetMouseButton(0))
        {
            // The conversion to Vector2 drops z, so a dragged piece ends up at z 0.
            Vector2 mousePosition = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
            Vector2 objectPosition = Camera.main.ScreenToWorldPoint(mousePosition);
            transform.position = objectPosition + offset;
        }
    }

    private void OnTriggerStay2D(Collider2D other)
    {
        if (State.anyWindowsOpen())
        {
            return;
        }
        if (State.anyWindowsActive)
        {
            return;
        }

        if (done)
        {
            return;
        }

        if (!PuzzlesController.gate.ready)
        {
            return;
        }

        if (other.gameObject.name == "DownBorder" || other.gameObject.name == "UpBorder" || other.gameObject.name == "LeftBorder" || other.gameObject.name == "RightBorder")
        {
            // When useBorder is on, a piece touching a named border is pushed inward by that
            // side's offset on every physics step it stays in contact; e.g. with borderLeftOffset
            // 0.1, a piece at x -5 moves to -4.9, then -4.8.
            if (PuzzlesController.gate.useBorder)
            {
                switch (other.gameObject.name)
                {
                    case "DownBorder":
                        position = new Vector3(position.x, position.y + PuzzlesController.gate.borderDownOffset, position.z);
                        break;
                    case "UpBorder":
                        position = new Vector3(position.x, position.y - PuzzlesController.gate.borderUpOffset, position.z);
                        break;
                    case "LeftBorder":
                        position = new Vector3(position.x + PuzzlesController.gate.borderLeftOffset, position.y, position.z);
                        break;
                    case "RightBorder":
                        position = new Vector3(position.x - PuzzlesController.gate.borderRightOffset, position.y, position.z);
                        break;
                }
            }        
        }
        

        // The matching slot shares this piece's GameObject name; the !move test makes the snap
        // wait until the drag ends, so a piece passing over its slot is not caught mid-drag.
        if (other.gameObject.name == gameObject.name && !move)
        {
            AudioManager.fPlaySound(AudioKey.sound2);
            transform.position = basePosition;
            done = true;
            light.SetActive(false);
            // Setting done and turning off the collider stops further clicks and trigger checks on
            // this piece, so each piece adds to donePuzzles only once.
            plygonCollider.enabled = false;
            spriteRenderer.sortingOrder = -1;
            image.color = PuzzlesController.gate.final;
            gameObject.transform.SetAsFirstSibling();
            PuzzlesController.gate.donePuzzles++;
            PuzzlesController.gate.fValidate();
        }
    }
}
