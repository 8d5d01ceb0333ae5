/*
 * Builds the XML for a new player profile inside ProfilerData.doc, which must already be loaded.
 * fCreateProfile marks the name as selected on the root element, appends a player element, has
 * each builder append one section to it, then saves through ProfilerSaver.fSaveFile; fCreate
 * rebuilds a single named section on an existing player node. Almost every value passes through
 * Encrypter.fEncrypt, the wildcard counts in the levels section being the exception.
 */
using System;
using UnityEngine;
using System.Xml;

public class ProfilerCreator : ProfilerData
{
	/// <summary>
	/// Method create a new profile using entered name
	/// </summary>
	/// <param name="name">Name</param>
	public static void fCreateProfile(string name)
	{
		// Set before fCreateShop, which stores the ticks of this date as the first life-restore
		// time.
		Game.newLifeDate = DateTime.Now;
		selectProfile = name;

		// The cast assumes the document's first child is its root element; any other first node,
		// such as a declaration, would make it throw.
		XmlElement element = (XmlElement)doc.FirstChild;
		element.SetAttribute(selectPlayer_AttributeName, name);

		element = doc.CreateElement(playerNodeName);
		element.SetAttribute(playerNodeAttributeName, name);

		XmlNode player = doc.FirstChild.AppendChild(element);

		fCreateShop(player);
		fCreateOptions(player);
		fCreateMiniGame(player);
		fCreateBeans(player);
		fCreateDialogues(player);
		fCreateHidden(player);
		fCreateTrophies(player);
		fCreateLevels(player);
		fCreateHeroes(player);

		ProfilerSaver.fSaveFile();
	}

	/// <summary>
	/// Createing nodes with an entered parameters
	/// </summary>
	/// <param name="player">Character the game is choosen</param>
	/// <param name="type">Type to create</param>
	public static void fCreate(XmlNode player, string type)
	{
		// Case labels must be constants, which is why these section names are const; a type
		// matching no case leaves player unchanged.
		switch (type)
		{
			case shop_NodeName:
				fCreateShop(player);
				break;
			case settings_NodeName:
				fCreateOptions(player);
				break;
			case minigame_NodeName:
				fCreateMiniGame(player);
				break;
			case dialogues_NodeName:
				fCreateDialogues(player);
				break;
			case trophies_NodeName:
				fCreateTrophies(player);
				break;
			case levels_NodeName:
				fCreateLevels(player);
				break;
			case heroes_NodeName:
				fCreateHeroes(player);
				break;
		}
	}

	#region Creating type fields

	/// <summary>
	/// Create `Shop` node attributes
	/// </summary>
	/// <param name="player">Current players name</param>
	private static void fCreateShop(XmlNode player)
	{
		XmlElement element = doc.CreateElement(shop_NodeName);

		element.SetAttribute(shop_Money_AttributeName, Encrypter.fEncrypt("0"));
		element.SetAttribute(shop_Active_Item_AttributeName, Encrypter.fEncrypt(Convert.ToString(true)));
		// A new profile starts with the full number of lives.
		element.SetAttribute(shop_Lifes_AttributeName, Encrypter.fEncrypt(Convert.ToString(Game.lifesMax)));
		element.SetAttribute(shop_NewLife_AttributeName, Encrypter.fEncrypt(Convert.ToString(Game.newLifeDate.Ticks)));

		// Attribute names come from shop_Hero_AttributeName, which lists seven names, so
		// Const.shopeObjectCount must not exceed seven.
		for (int i = 0; i < Const.shopeObjectCount; i++)
		{
			element.SetAttribute(shop_Hero_AttributeName[i], Encrypter.fEncrypt(Convert.ToString(false)));
		}

		player.AppendChild(element);
	}

    /// <summary>
    /// Create `Options` node attribute
    /// </summary>
    /// <param name="player"></param>
	private static void fCreateOptions(XmlNode player)
	{
		XmlElement element = doc.CreateElement(settings_NodeName);

		element.SetAttribute(settings_Sound_AttributeName, Encrypter.fEncrypt("0.5"));
		element.SetAttribute(settings_Music_AttributeName, Encrypter.fEncrypt("0.5"));
		// The game cursor defaults to off on mobile and on elsewhere.
		element.SetAttribute(settings_Cursor_AttributeName, Status.isMobile ? Encrypter.fEncrypt("FALSE") : Encrypter.fEncrypt("TRUE"));
		element.SetAttribute(settings_Chance_AttributeName, Encrypter.fEncrypt("0"));
		element.SetAttribute(settings_Face_AttributeName, Encrypter.fEncrypt("0"));
		element.SetAttribute(settings_Back_AttributeName, Encrypter.fEncrypt("0"));
		element.SetAttribute(settings_Help_AttributeName, Encrypter.fEncrypt("TRUE"));
		// Stores the current window mode as bool text, True or False, so the profile starts
		// matching the screen.
		element.SetAttribute(settings_Screen_AttributeName, Encrypter.fEncrypt(Screen.fullScreen.ToString()));

		player.AppendChild(element);
	}

    /// <summary>
    /// Create `MiniGames` node attribute 
    /// </summary>
    /// <param name="player"></param>
	private static void fCreateMiniGame(XmlNode player)
	{
		XmlElement element = doc.CreateElement(minigame_NodeName);

		for (int i = 0; i < Game.minigames.Length; i++)
		{
			// Attribute names are the base name plus the index, so the third mini game is stored
			// under the base name followed by 2.
			element.SetAttribute(minigame_AttributeName + i, Encrypter.fEncrypt("FALSE"));
		}

		player.AppendChild(element);
	}

    /// <summary>
    /// Create `Beans` node attribute
    /// </summary>
    /// <param name="player"></param>
	private static void fCreateBeans(XmlNode player)
	{
		XmlElement element = doc.CreateElement(beans_NodeName);

		for (int i = 0; i < Game.beansOpen.Length; i++)
		{
			element.SetAttribute(beans_AttributName + i, Encrypter.fEncrypt("FALSE"));
		}

		player.AppendChild(element);
	}

    /// <summary>
    /// Create `Hidden` node attribute
    /// </summary>
    /// <param name="player"></param>
    private static void fCreateHidden(XmlNode player)
	{
		XmlElement element = doc.CreateElement(hidden_NodeName);

		// Sized by Game.dialogues like the dialogues section, giving one hidden flag per dialogue.
		for (int i = 0; i < Game.dialogues.Length; i++)
		{
			element.SetAttribute(hidden_AttributeName + i, Encrypter.fEncrypt("FALSE"));
		}

		player.AppendChild(element);
	}

    /// <summary>
    /// Create `Dialogues` node attribute
    /// </summary>
    /// <param name="player"></param>
	private static void fCreateDialogues(XmlNode player)
	{
		XmlElement element = doc.CreateElement(dialogues_NodeName);

		for (int i = 0; i < Game.dialogues.Length; i++)
		{
			element.SetAttribute(dialogues_AttributeName + i, Encrypter.fEncrypt("FALSE"));
		}

		player.AppendChild(element);
	}

    /// <summary>
    /// Create `Trophies` node attribute
    /// </summary>
    /// <param name="player"></param>
	private static void fCreateTrophies(XmlNode player)
	{
		// Trophies nest two children, one for counts and one for shown flags, both using the same
		// attribute name per trophy index.
		XmlNode main = player.AppendChild(doc.CreateElement(trophies_NodeName));
		XmlElement counts = (XmlElement)main.AppendChild(doc.CreateElement(trophies_Count_NodeName));
		XmlElement shown = (XmlElement)main.AppendChild(doc.CreateElement(trophies_Showed_NodeName));

		for (int i = 0; i < TrophiesController.trophies.Length; i++)
		{
			counts.SetAttribute(trophies_AttributeName + i, Encrypter.fEncrypt("0"));
			shown.SetAttribute(trophies_AttributeName + i, Encrypter.fEncrypt("FALSE"));
		}
	}

    /// <summary>
    /// Create `Levels` node attribute
    /// </summary>
    /// <param name="player"></param>
	private static void fCreateLevels(XmlNode player)
	{
		XmlNode main = player.AppendChild(doc.CreateElement(levels_NodeName));
		// element first refers to main, so the selection and wildcard attributes land on the
		// levels node itself; later it is reused for each level child.
		XmlElement element = (XmlElement)main;

		element.SetAttribute(levels_levelSelect, Encrypter.fEncrypt("0"));
		element.SetAttribute(levels_packSelect, Encrypter.fEncrypt("0"));

		for (int i = 0; i < 4; i++)
		{
			// These four counts are stored as plain 0, not encrypted; the bound matches the four
			// names in levels_wildCard_AttributeName.
			element.SetAttribute(levels_wildCard_AttributeName[i], Convert.ToString(0));
		}

	    for (int i = 0; i < Game.packAmount; i++)
	    {
	        for (int j = 0; j < Game.levelsInPack; j++)
	        {
	            // One child per pack and level, named from both indexes: pack 1, level 2 gives
	            // 팩1_수평2, and 3 packs of 10 levels append 30 children.
	            element = doc.CreateElement("팩" + i + "_수평" + j);

                // Only level 0 of pack 0 gets status TRUE; all others start FALSE.
                element.SetAttribute(levels_Status_AttributeName, i == 0 && j == 0 ? Encrypter.fEncrypt("TRUE") : Encrypter.fEncrypt("FALSE"));
	            element.SetAttribute(levels_Stars_AttributeName, Encrypter.fEncrypt("0"));
	            element.SetAttribute(levels_PlayOpen_AttributeName, Encrypter.fEncrypt("FALSE"));
	            element.SetAttribute(levels_Wild_Card_Got_AttributeName, Encrypter.fEncrypt("FALSE"));

	            main.AppendChild(element);
	        }
	    }
	}

    /// <summary>
    /// Create `Heroes` node attribute
    /// </summary>
    /// <param name="player"></param>
    public static void fCreateHeroes(XmlNode player)
	{
		XmlElement element = doc.CreateElement(heroes_NodeName);

		// Const.heroCount indexes two five-name arrays, so it must not exceed five.
		for (int i = 0; i < Const.heroCount; i++)
		{
			element.SetAttribute(heroes_Open_AttributeName[i], Encrypter.fEncrypt(Convert.ToString(false)));
			element.SetAttribute(heroes_AttributeName[i], Encrypter.fEncrypt("0"));
		}

       player.AppendChild(element);
    }
    #endregion
}
