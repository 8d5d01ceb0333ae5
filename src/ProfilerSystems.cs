using System.Xml;

public class ProfilerSystems : ProfilerData
{
    //Сектор публичных методов
    //подсистема Создания
    /// <summary> Метод возвращает есть ли созданные профили</summary>
    public static bool fHasProfiles()
    {
        if (fGetProfileCount() > 0)
            return true;
        else
            return false;
    }
    /// <summary> Метод возвращает, сколько профилей создано</summary>
    public static int fGetProfileCount()
    {
        // Every child of the root is counted as a profile.
        return doc.FirstChild.ChildNodes.Count;
    }

    //Подсистема Имён
    /// <summary> Метод возвращает есть ли в системе имя совпадающее с параметром отсениного от профилея</summary>
    public static bool fIsExsistProfile(string name) // Существует ли профиль 
    {
        XmlNodeList nodeList = doc.FirstChild.ChildNodes;

        for (int i = 0; i < nodeList.Count; i++)
        {
            XmlElement profileOwner = (XmlElement)nodeList[i];
            // Names are compared exactly, including case.
            if (profileOwner.GetAttribute(playerNodeAttributeName) == name)
                return true;
        }
        return false;
    }
    /// <summary> Метод заполняет список имён, соотвествующих им созданных профилей игроков</summary>
    public static void fSetProfileNames(ref string[] names)
    {
        XmlNodeList nodeList = doc.FirstChild.ChildNodes;

        // names must have at least as many slots as there are profiles, or this throws.
        for (int i = 0; i < nodeList.Count; i++)
        {
            XmlElement profileOwner = (XmlElement)nodeList[i];
            names[i] = profileOwner.GetAttribute(playerNodeAttributeName);
        }
    }

    //Подсистема обработки профилей
    /// <summary> Метод устанавливает имя выбранного профиля</summary>
    public static void fSetSelectProfile(string name)
    {
        selectProfile = name;
        var root = (XmlElement)doc.FirstChild;
        // The selection is also stored on the root, so it survives the next save and load.
        root.SetAttribute(selectPlayer_AttributeName, name);
    }
    /// <summary> Метод устанавливает имя выбранного профиля первого в списке</summary>
    public static void fSetSelectProfile()
    {
        if (fHasProfiles())
        {
            // Selects the first profile in document order, which after a deletion is not always
            // the neighbour of the removed one.
            var profileOwner = (XmlElement)doc.FirstChild.FirstChild;
            fSetSelectProfile(profileOwner.GetAttribute(playerNodeAttributeName));
        }
        else
            fSetSelectProfile(string.Empty);
    }
    /// <summary> Метод возвращает структуру профиля созданного игрока, выбранного по имени выбранного профиля</summary>
    public static XmlNode fGetNodeOfSelectProfile()
    {
        XmlNodeList nodeList = doc.FirstChild.ChildNodes;

        for (int i = 0; i < nodeList.Count; i++)
        {
            XmlElement profileOwner = (XmlElement)nodeList[i];
            if (profileOwner.GetAttribute(playerNodeAttributeName) == selectProfile)
                return nodeList[i];
        }
        // Null when no profile carries the selected name, for example after the last one is
        // deleted; callers here dereference it without checking.
        return null;
    } 

    /// <summary> Метод удаляет профиль из системы</summary>
    public static void fDeleteCurrentProfile()
    {
        doc.FirstChild.RemoveChild(fGetNodeOfSelectProfile());
    }

    /// <summary> Метод возвращает пару тэг-значение для переданного для выбранного профиля </summary>
    public static XmlNode fGetNodeOfElement(string elementName)
    {
        var node = fGetNodeOfSelectProfile();

        // Creates a missing section on demand, so loaders and savers work on profiles from older
        // layouts.
        if (node.SelectSingleNode(elementName) == null)
            ProfilerCreator.fCreate(node, elementName);
        return node[elementName];
    }
}
