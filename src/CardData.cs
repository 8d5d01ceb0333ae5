/*
 * Represents one card on the field, in the deck, collected, wild or going away. Its property
 * setters write straight into the renderers, collider and transform, so stored state and visuals
 * change together. The value and type setters pick sprites from the shared CardConst tables using
 * the Options face and back choices and the current world. Overlap triggers fill cardsUp and
 * cardsDown with cards on the neighbouring layers, and a card counts as unlocked only while it is
 * active and nothing lies above it. The cashed property copies the card's state into a CardValues
 * record and restores it, which CardStorage uses for its one-step undo.
 */
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("Scripts/Card/CardData")]
public class CardData : MonoBehaviour
{
    public SpriteRenderer num;
    public SpriteRenderer face;
    public SpriteRenderer shirt;
    public SpriteRenderer effectFront;
    public SpriteRenderer effectBack;
    public SpriteRenderer bonus;
    public GameObject currentObject;
    public GameObject s_ObjectPrefab;
    public Transform currentTransform;
    public Transform spritesTransform;
    public GameObject selectionBorder;
    public GameObject selectionBorderRed;
    public GameObject selectionBorderGreen;
    public GameObject endComboButton;
    public BoxCollider2D boxCollider;
    [HideInInspector] public Vector3 finishPosition;
    [HideInInspector] public Vector3 finishRotation;
    [HideInInspector] public CardConst CC;
    public Card_GoAway CARD_GOAWAY;
    public Card_Collector CARD_COLLECTOR;
    public Card_Animation CARD_ANIMATION;
    /// <summary>
    /// Overlapping cards one layer above this one. While any remain, the card is not unlocked.
    /// OnTriggerEnter2D fills the list, and covering cards remove themselves from it as they leave.
    /// </summary>
    public List<CardData> cardsUp = new List<CardData>();
    /// <summary>
    /// Overlapping cards one layer below. When this card is collected or sent away, each of them
    /// removes it from its cardsUp.
    /// </summary>
    public List<CardData> cardsDown = new List<CardData>();
    public float speed;
    public int layer;
    /// <summary>
    /// -1 means no suit has been chosen yet. The value setter then picks one at random and keeps it
    /// for later value changes.
    /// </summary>
    public int suit = -1;
    public GameObject s_Object;
    public bool s_ObjectEnable;
    public bool colliderEnabled
    {
        get { return _colliderEnabled; }
        set { _colliderEnabled = value; boxCollider.enabled = _colliderEnabled; }
    }
    /// <summary>
    /// The position, rotation and rotationQ setters cache the value and write it to
    /// currentTransform. Position and rotationQ go to local space, while rotation sets world euler
    /// angles.
    /// </summary>
    public Vector3 position
    {
        get { return _position; }
        set { _position = value; currentTransform.localPosition = _position; }
    }
    public Vector3 rotation
    {
        get { return _rotation; }
        set { _rotation = value; currentTransform.eulerAngles = _rotation; }
    }
    public Quaternion rotationQ
    {
        get { return _rotationQ; }
        set { _rotationQ = value; currentTransform.localRotation = _rotationQ; }
    }
    public int value
    {
        get { return _value; }
        set 
        {
            _value = value;
            // For non-W cards, any face option other than 0 draws a suit from faceSelected to the
            // end of the table and uses face sprite 1. Option 0 draws from the first
            // suits.Length-4 entries and uses face sprite 0. For example, with 8 suits and option
            // 0, Random.Range(0, 4) gives a suit from 0 to 3.
            if (type != CardType.W)
            {
                if (Options.faceSelected != 0)
                {
                    if (suit < 0)
                        suit = Random.Range(Options.faceSelected, CC.suits.Length);
                    face.sprite = CC.face[1];
                }
                else
                {
                    if (suit < 0)
                        suit = Random.Range(0, CC.suits.Length - 4);
                    face.sprite = CC.face[0];
                }
                num.sprite = CC.suits[suit].faces[_value];
                shirt.sprite = CC.backs[Options.backSelected];
            }
            else if (_value != Const.jokerValue)
            {
                // W cards other than the joker use the single wild face table, indexed by value.
                num.sprite = CC.wild[0].faces[_value];
                shirt.sprite = CC.backs[Options.backSelected];
            }
            else
            {
                // The joker shows wild face 0 on both the num and shirt renderers, so both sides
                // look the same.
                num.sprite = CC.wild[0].faces[0];
                shirt.sprite = num.sprite;
            }
        }
    }
    public CardType type
    {
        get { return _type; }
        set 
        {
            _type = value;
            // The world index is only computed for C, D and S cards. Every other type uses sprite
            // 0 of its effect entry.
            int iWorldSelect = 0;
            if (_type == CardType.C || _type == CardType.D || _type == CardType.S)
                iWorldSelect = GameSystems.fConvertPackToWorld(Game.packSelect);
            // Effect overlays appear for any type with an effect except W and S. An S card gets a
            // separate child object below instead.
            if (_type.effect != CardType.noneEffect && _type != CardType.W && _type != CardType.S)
            {
                effectFront.gameObject.SetActive(true);
                effectFront.sprite = CC.Effects[(int)_type.effect].sprites[iWorldSelect];
                effectBack.gameObject.SetActive(true);
                effectBack.sprite = CC.Effects[(int)_type.effect].sprites[iWorldSelect];
            }
            else
            {
                effectFront.gameObject.SetActive(false);
                effectBack.gameObject.SetActive(false);
            }
            // s_ObjectEnable stops a second S child from being created when the type is assigned
            // again.
            if (_type == CardType.S && !s_ObjectEnable)
            {
                s_Object = Instantiate(s_ObjectPrefab);
                s_Object.transform.SetParent(currentObject.transform);
                s_Object.transform.localPosition = new Vector3(0, 0, -0.005f);
                s_Object.transform.localEulerAngles = new Vector3(0, 0, 0);
                s_Object.GetComponent<S_ObjectCard>().image.sprite = CC.Effects[(int)_type.effect].sprites[iWorldSelect];
                s_Object.GetComponent<S_ObjectCard>().CD = this;
                s_ObjectEnable = true;
            }
        }
    }
    bool _colliderEnabled;
    Vector3 _position;
    Vector3 _rotation;
    Quaternion _rotationQ;
    int _value;
    CardType _type;
    bool _active;
    bool _collected;
    public bool amuletHover;
    public bool active
    {
        get { return _active; }
        set 
        {
            // A C card refuses to become active while CardStorage.typeS still holds any S object.
            // The early return skips every rotation and reroll step.
            if (_type == CardType.C && CardStorage.typeS.Count > 0)
            {
                _active = false;
                return;
            }
            _active = value;
            // After load, activating a non-W card first rerolls its value if more than three
            // active, unlocked field cards already hold that value. It then starts the animated
            // flip face-up.
            if (_active && LevelLoader.loaded)
            {
                if (_active && type != CardType.W)
                {
                    if (!fCheckValue(this.value))
                    {
                        // Clearing suit lets the value setter pick a fresh random suit with each
                        // rerolled value. The loop runs until fCheckValue passes.
                        suit = -1;
                        while (!fCheckValue(this.value))
                        {
                            this.value = Randomizer.fGetRandomCardValue();
                        }
                        ResetSprites();
                    }
                }
                CARD_ANIMATION.fUpend();
            }
            else if(type != CardType.Deck && type != CardType.W)
            {
                // This branch is reached when the card is inactive or the level is not loaded.
                // Non-Deck, non-W cards are set to -180 Y directly, with no animation.
                if (_active)
                    spritesTransform.localRotation = Quaternion.Euler(0, -180, 0);
                else
                    spritesTransform.localRotation = Quaternion.Euler(0, -180, 0);
            }
            else if (type != CardType.W)
            {
                // Deck cards face up when active and turn to -180 Y when inactive. W cards in the
                // final branch always face up.
                if (_active)
                    spritesTransform.localRotation = Quaternion.Euler(0, 0, 0);
                else
                    spritesTransform.localRotation = Quaternion.Euler(0, -180, 0);
            }
            else
                spritesTransform.localRotation = Quaternion.Euler(0, 0, 0);
        }
    }
    public bool collected
    {
        get { return _collected; }
        set { _collected = value; }
    }
    public bool onHover
    {
        // The getter reads only the normal border, so a card showing just the red border reports
        // false.
        get { return selectionBorder.activeInHierarchy; }
        set
        {
            // While the dragon is active, ordinary cards show the red border. W cards show the
            // normal border only if they are in the wild list, and S cards show no border. Without
            // the dragon, every type uses the normal border.
            if (Heroes.dragonActive > 0 && type != CardType.W && type != CardType.S)
                selectionBorderRed.SetActive(value);
            else if (Heroes.dragonActive > 0 && type == CardType.W)
            {
                bool inWildList = false;
                foreach (CardData CD in CardStorage.cardsWildList)
                    if (CD == this)
                        inWildList = true;
                if(inWildList)
                    selectionBorder.SetActive(value);
            }
            else if (Heroes.dragonActive <= 0 || type != CardType.S)
                selectionBorder.SetActive(value);
        }
    }
    public bool unlocked
    {
         // A card is playable only when it is active and nothing covers it. fCheckValue,
         // highlighting and click handling all test this.
         get { return active && cardsUp.Count == 0; }
    }
    /// <summary>
    /// Records which CardStorage list held the card at the last save: 0 field, 1 deck, 2 collected,
    /// 3 wild, 4 go-away. During a load, -1 makes CardStorage destroy the card.
    /// </summary>
    public int cashIndex;
    CardValues _cash;
    /// <summary>
    /// Holds the snapshot stored by CardStorage.fSave and reapplied by fLoad.
    /// </summary>
    public CardValues cash
    {
        get { return _cash; }
        set { _cash = value; }
    }
    public CardValues cashed
    {
        get
        {
            CardValues values;
            values.colliderEnabled = colliderEnabled;
            // While the go-away component is enabled, the snapshot stores finishPosition instead
            // of the in-flight position.
            values.position = CARD_GOAWAY.enabled ? finishPosition : position;
            values.rotation = rotation;
            values.value = value;
            values.type = type;
            values.active = active;
            values.cashIndex = cashIndex;
            values.s_ObjectEnable = s_ObjectEnable;
            return values;
        }
        set
        {
            // The order of these steps matters. Type is set before value, so the value setter sees
            // whether the card is W. Active is set after value, so its reroll check uses the
            // restored value. The go-away motion is then stopped and the sprites are refreshed.
            colliderEnabled = value.colliderEnabled;
            position = value.position;
            rotation = value.rotation;
            type = value.type;
            this.value = value.value;
            active = value.active;
            cashIndex = value.cashIndex;
            s_ObjectEnable = value.s_ObjectEnable;
            CARD_GOAWAY.enabled = false;
            ResetSprites();
        }
    }
    public BonusType bonusType
    {
        get { return _bonusType; }
        set 
        {
            _bonusType = value;
            // BonusType.Null hides the bonus renderer. Any other bonus indexes bonusSprites by its
            // type number.
            bonus.gameObject.SetActive(_bonusType != BonusType.Null);
            if (_bonusType != BonusType.Null)
                bonus.sprite = CC.bonusSprites[_bonusType.type];
        }
    }
    BonusType _bonusType = BonusType.Null;

    void Awake()
    {
        // After this runs, speed holds the inspector value times the fixed time step. For example,
        // 5 with a 0.02 s step becomes 0.1.
        speed *= Time.fixedDeltaTime;
    }

    void Update()
    {
        // Waits for the level to load, flips an active non-W card face-up once, then disables this
        // component to stop polling.
        if (LevelLoader.loaded)
        {
            if (active && type != CardType.W)
                CARD_ANIMATION.fUpend();
            enabled = false;
        }
    }
    /// <summary>
    /// Builds the layer graph. An overlapping card one layer below goes into cardsDown and one a
    /// layer above goes into cardsUp, each at most once through fCheck. Nothing is linked before
    /// load, or for W cards already in the wild list.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {
        if (!LevelLoader.loaded)
            return;
        if (type == CardType.W)
        {
            foreach (CardData CD in CardStorage.cardsWildList)
                if (CD == this)
                    return;
        }
        
        if (other.GetComponent<CardData>().layer == layer - 1)
        {
            if (!fCheck(other.GetComponent<CardData>()))
                cardsDown.Add(other.GetComponent<CardData>());
        }
        else if (other.GetComponent<CardData>().layer == layer + 1 && !fCheck(other.GetComponent<CardData>()))
            cardsUp.Add(other.GetComponent<CardData>());
    }
    /// <summary>
    /// Counts active, unlocked field cards holding the given value. It returns false once the count
    /// passes three, so four matching cards fail and three pass.
    /// </summary>
    bool fCheckValue(int value)
    {
        int count = 0;
        foreach (CardData CD in CardStorage.cardsOnFieldList)
            if (CD.value == value && CD.active && CD.unlocked)
                count++;

        if (count > 3)
            return false;
        else
            return true;
    }
    /// <summary>
    /// Sets active only when the card is off, so the active setter's reroll and upend run once per
    /// activation.
    /// </summary>
    public void fSetActive()
    {
        if (active)
        {
            return;
        }
        active = true;
    }
    /// <summary>
    /// Called on a lower card when a covering card leaves. The card activates once its last cover
    /// is gone.
    /// </summary>
    public void fRaycast()
    {
        if (cardsUp.Count == 0)
            fSetActive();
    }
    public void fEnableTrigger()
    {
        boxCollider.isTrigger = true;
    }
    /// <summary>
    /// Refreshes sprites after the face or back options change. Suits are mapped between the first
    /// four table entries and the next four. Under option 0, suits 4 and up shift down by 4, so
    /// suit 5 shows suits[1]. Under other options, suits below 4 shift up by 4. A suit of -1 throws
    /// inside the try and leaves num and face unchanged.
    /// </summary>
    public void ResetSprites()
    {
        if (type == CardType.W) return;
        if (Options.faceSelected == 0)
        {
            if (suit >= 4)
            {
                num.sprite = CC.suits[suit - 4].faces[_value];
                face.sprite = CC.face[0];
            }
            else
            {
                try
                {
                    num.sprite = CC.suits[suit].faces[_value];
                    face.sprite = CC.face[0];
                }
                catch { }
            }
        }
        else
        {
            if (suit < 4)
            {
                num.sprite = CC.suits[suit + 4].faces[_value];
                face.sprite = CC.face[1];
            }
            else
            {
                num.sprite = CC.suits[suit].faces[_value];
                face.sprite = CC.face[1];
            }
        }
        shirt.sprite = CC.backs[Options.backSelected];
    }
    public void ResetTransform()
    {
        // Reads the world position and rotation and writes them back through the setters as
        // localPosition and localRotation.
        position = currentTransform.position;
        rotationQ = currentTransform.rotation;
    }
    public void fDestroyCard()
    {
        Destroy(currentObject);
    }
    /// <summary>
    /// Returns true if the card is already linked above or below, which keeps OnTriggerEnter2D from
    /// adding duplicates.
    /// </summary>
    public bool fCheck(CardData CD)
    {
        foreach (CardData card in cardsUp)
            if (card == CD)
                return true;
        foreach (CardData card in cardsDown)
            if (card == CD)
                return true;
        return false;
    }
    public void fVeiwEndCombo(bool value)
    {
        endComboButton.SetActive(value);
    }
}
