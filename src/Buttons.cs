/*
 * Holds ten fixed key-name strings, each property returning a bracketed digit. The bracket form is
 * how Unity's string-based Input names keypad keys, so these strings suit calls such as
 * ButtonController.fButtonDown. The struct has no instance data.
 */
using UnityEngine;

public struct Buttons
{
    public static string finishLevel
    {
        get
        {
            return "[0]";
        }
    }

    public static string addMoney
    {
        get
        {
            return "[1]";
        }
    }

    public static string finishLastPack_3
    {
        get
        {
            return "[2]";
        }
    }

    public static string finishLastPack_1
    {
        get
        {
            return "[3]";
        }
    }

    public static string addLifes
    {
        get
        {
            return "[4]";
        }
    }

    public static string finishCurrentPack
    {
        get
        {
            return "[5]";
        }
    }

    public static string lightCard
    {
        get
        {
            return "[6]";
        }
    }

    public static string finishAllPacks
    {
        get
        {
            return "[7]";
        }
    }

    public static string getAllTrophies
    {
        get
        {
            return "[8]";
        }
    }

    public static string deleteSave
    {
        get
        {
            return "[9]";
        }
    }
}
