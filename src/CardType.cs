/*
 * Describes a card kind as a short type code plus an effect number, created only through the
 * static properties or through fCreateCardType, which parses a code string. B, S, C, W, D and K
 * carry effects 0 to 5, while N and Deck carry noneEffect. Equality looks at the type code alone.
 */
using System.Collections.Generic;
using UnityEngine;

public struct CardType
{
    /// <summary>
    /// Effect marker for kinds without an effect, outside the 0 to 5 range the other kinds use.
    /// </summary>
    public static byte noneEffect = 255;

    private const string typeN = "N";
    private const string typeB = "B";
    private const string typeS = "S";
    private const string typeC = "C";
    private const string typeW = "W";
    private const string typeD = "D";
    private const string typeK = "K";
    private const string typeDeck = "Deck";

    static Dictionary<string, int> aw;


    private string _type;
    private byte _effect;

    public string type
    {
        get
        {
            return _type;
        }
    }

    public byte effect
    {
        get
        {
            return _effect;
        }
    }

    /// <summary>
    /// The constructor is private, so the only values are the eight kinds below or
    /// default(CardType), whose type is null.
    /// </summary>
    private CardType(string type, byte effect)
    {
        _type = type;
        _effect = effect;
    }

    public static CardType N
    {
        get
        {
            return new CardType(typeN, noneEffect);
        }
    }

    public static CardType B
    {
        get
        {
            return new CardType(typeB, 0);
        }
    }

    public static CardType S
    {
        get
        {
            return new CardType(typeS, 1);
        }
    }

    public static CardType C
    {
        get
        {
            return new CardType(typeC, 2);
        }
    }

    public static CardType W
    {
        get
        {
            return new CardType(typeW, 3);
        }
    }

    public static CardType D
    {
        get
        {
            return new CardType(typeD, 4);
        }
    }

    public static CardType K
    {
        get
        {
            return new CardType(typeK, 5);
        }
    }

    public static CardType Deck
    {
        get
        {
            return new CardType(typeDeck, noneEffect);
        }
    }

    /// <summary>
    /// Matches the exact code string; e.g. "S" gives type S with effect 1. Any other string, null
    /// included, logs a warning through Exeptions and falls back to N.
    /// </summary>
    public static CardType fCreateCardType(string type)
    {
        switch(type)
        {
            case typeN:
                return N;
            case typeB:
                return B;
            case typeS:
                return S;
            case typeC:
                return C;
            case typeW:
                return W;
            case typeD:
                return D;
            case typeK:
                return K;
            case typeDeck:
                return Deck;
        }

        Exeptions.fCardTypeNotFound(type);

        return N;
    }

    public static bool operator == (CardType first, CardType second)
    {
        // Compares codes only, so two values with the same type count as equal whatever their
        // effect.
        return first.type == second.type;
    }

    public static bool operator !=(CardType first, CardType second)
    {
        return first.type != second.type;
    }

    public override bool Equals(object o)
    {
        // Agrees with ==, so lookups in collections match equal types.
        return o is CardType && this == (CardType)o;
    }

    public override int GetHashCode()
    {
        // A single constant hash for every value stays consistent with ==, since equal values
        // always hash alike, but all values share one bucket in hashed collections.
        return 0;
    }
}
