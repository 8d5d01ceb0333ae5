/*
 * Holds the kinds of card bonus as a small value type wrapping an int code: turn, addMoney,
 * addCard and random, plus Null, whose code lies outside the type table. fGetRandom limits the
 * roll to effects unlocked by Game.currentLevel. It then passes the result through
 * fCheckValidateType, which replaces turn when fewer than two face-down cards could be flipped.
 * Equality compares only the codes.
 */
using UnityEngine;

public struct BonusType
{
    private static readonly int[] types = new int[] { 0, 1, 2, 3 };

    private int _type;

    /// <summary>
    /// Null uses a code equal to none of the entries in types, so it never compares equal to a real
    /// bonus.
    /// </summary>
    private const int typeNull = 100500;

    private BonusType(int type)
    {
        _type = type;
    }

    public int type
    {
        get
        {
            return _type;
        }
    }

    public static BonusType turn
    {
        get
        {
            return new BonusType(types[0]);
        }
    }
    public static BonusType addMoney
    {
        get
        {
            return new BonusType(types[1]);
        }
    }
    public static BonusType addCard
    {
        get
        {
            return new BonusType(types[2]);
        }
    }
    public static BonusType random
    {
        get
        {
            return new BonusType(types[3]);
        }
    } 
    public static BonusType Null
    {
        get
        {
            return new BonusType(typeNull);
        }
    }

    public static BonusType fGetRandom()
    {
        int effectIndex = -1; // Кол-во открытых эффектов
        // effectIndex ends at the last threshold the level has reached; for example, with
        // thresholds {1, 5, 10, 20} and level 7 it is 1, so the roll is between turn and addMoney.
        for (int i = 0; i < Game.effectsOpen.Length; i++)
        {
            if (Game.currentLevel >= Game.effectsOpen[i])
            {
                effectIndex = i;
            }
        }
        if (effectIndex >= 0)
        {
            AudioManager.fPlaySound(AudioKey.sound33);
            // Random.Range with ints excludes its upper bound, hence the + 1 that lets the highest
            // unlocked effect be picked.
            return fCheckValidateType(new BonusType(types[Random.Range(0, effectIndex + 1)])); // Рамдомим открытый эффект
        }
        return Null;
    }

    public static BonusType fCheckValidateType(BonusType value)
    {
        if (value == BonusType.turn)
        {
            int amount = 0;
            // This counts face-down N or B cards, the same set Bonuses.fGetDeactive collects,
            // because a turn bonus flips two of them.
            foreach (CardData card in CardStorage.cardsOnFieldList)
            {
                if (!card.active)
                {
                    if (card.type == CardType.N || card.type == CardType.B)
                    {
                        amount += 1;
                    }
                }
            }
            if (amount >= 2)
            {
                return value;
            }
            else
            {
                int effectIndex = -1; // Кол-во открытых эффектов
                for (int i = 0; i < Game.effectsOpen.Length; i++)
                {
                    if (Game.currentLevel >= Game.effectsOpen[i])
                    {
                        effectIndex = i;
                    }
                }
                // Rerolling through fGetRandom can return turn again and go through this check
                // once more, playing the roll sound each time; when turn is the only unlocked
                // effect, Null is returned instead.
                if (effectIndex >= 1)
                {
                    return fGetRandom();
                }
                else
                {
                    return Null;
                }
            }
        }
        else
        {
            return value;
        }
    }

    // Переопределение операторов

    public static bool operator ==(BonusType first, BonusType second)
    {
        return first.type == second.type;
    }

    public static bool operator !=(BonusType first, BonusType second)
    {
        return first.type != second.type;
    }

    public override bool Equals(object o)
    {
        // A boxed BonusType is compared through operator ==, so only the code matters.
        return o is BonusType && (BonusType)o == this;
    }

    public override int GetHashCode()
    {
        // A constant hash keeps equal codes hashing alike, as Equals requires.
        return 0;
    }
}
