using UnityEngine;
using TMPro;
public class Tongs : MonoBehaviour
{
    public HiddenController HC;
    public TriggerEnter trigger;
    public RectTransform Object;
    public TextMeshProUGUI counter;
    public GameObject open;
    public GameObject close;
    public GameObject lizard;
    public GameObject[] lizards;
    public Vector3 startPosition;
    public Vector3 finishPosition;
    public int maxCount;
    int count;
    int lastIndex;
    bool active;
    bool lizardDrop;
    private void Awake()
    {
        active = false;
        startPosition = lizard.transform.localPosition;
        count = 0;
    }
    void Update()
    {
        if (State.anyWindowsActive)
        {
            return;
        }
        if (HC.finish)
        {
            this.enabled = false;
            return;
        }
        // The tongs object tracks the pointer converted into world space every frame.
        Object.transform.position = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        if (lizardDrop)
        {
            if (lizard.transform.localPosition != finishPosition)
            {
                lizard.transform.localPosition = Vector3.MoveTowards(lizard.transform.localPosition, finishPosition, 10);
            }
            else
            {
                lizardDrop = false;
                lizard.SetActive(false);
                lizard.transform.localPosition = startPosition;
                lizards[lastIndex].gameObject.GetComponent<HiddenObject>().fClickHide();
                count += 1;
                // The counter goes blank instead of showing 0; for example, with maxCount 5 and
                // count 5 it becomes empty.
                counter.text = (maxCount - count) > 0 ? (maxCount - count).ToString() : string.Empty;
            }
        }
    }

    public void fLizardClick(int value)
    {
        // While a lizard is held, clicks away from the trigger are ignored; otherwise this toggles
        // between open and closed.
        if(active && ! trigger.enter)
        {
            return;
        }
        lizards[value].SetActive(false);
        lastIndex = value;
        active = ! active;
        open.SetActive(active);
        close.SetActive(!active);
    }
    public void fLizardClick()
    {
        if (active && !trigger.enter)
        {
            return;
        }
        // This overload only releases: it does nothing unless a lizard is held and the pointer is
        // over the trigger.
        if(!active)
        {
            return;
        }
        active = !active;
        open.SetActive(active);
        close.SetActive(!active);
        if(close.activeInHierarchy)
        {
            lizard.SetActive(true);
            lizardDrop = true;
        }
    }
}
