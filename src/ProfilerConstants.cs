/// <summary>
/// Class uses for store constants names
/// </summary>
public class ProfilerConstants
{
    // Document name for profilers managment
	protected const string generalNodeName = "플레이어";

    #region Main attributes to find nodes
    // First node after `실행하다` node
	protected static string fileName = "Players.xml";

    // Attribute current player name selected by player
	protected const string selectPlayer_AttributeName = "고르다";

    // Player node name  
	protected const string playerNodeName = "플레이어";

    // Player node name attribute
	protected const string playerNodeAttributeName = "이름";
    #endregion

    #region Shop node names
    // Shop node name
	protected const string shop_NodeName = "가게";

    // Shop money node attribute
    protected const string shop_Money_AttributeName = "돈";
    // Shop lifes node attribute
    protected const string shop_Lifes_AttributeName = "생명";

    // Shop mistakes node attribute
	protected const string shop_Mistakes_AttributeName = "실수";

    // Shop setting new life node attribute
	protected const string shop_NewLife_AttributeName = "새로운삶";

    // Shop tutorial node attribute
    protected const string shop_Tutorial_AttributeName = "튜토리얼완료";

    // Shop bonus items node attribute
    protected const string shop_Hints_AttributeName = "힌트";

    // Shop heroes node attribute
    protected static readonly string[] shop_Hero_AttributeName = new string[]
    {
        "반지_0", "반지_1", "반지_2", "반지_3", "반지_4",
        "부적_0", "부적_1"
    };

    // Shop bonus and heroes availability
	protected const string shop_Active_Item_AttributeName = "유효한";
    #endregion

    #region Settings node names
    // Setting node name
	protected const string settings_NodeName = "설정";

    // Setting sound node attribute
    protected const string settings_Sound_AttributeName = "음량";
    // Setting music node attribute
    protected const string settings_Music_AttributeName = "음악볼륨";

    // Setting fullscreen node attribute
    protected const string settings_Screen_AttributeName = "전체화면";
    // Setting cursor node attribute
    protected const string settings_Cursor_AttributeName = "게임커서";
    // Setting Help node attribute
    protected const string settings_Help_AttributeName = "도움";
    // Setting flipping card chance node attribute node attribute
    protected const string settings_Chance_AttributeName = "기회를놓치다";
    // Setting front side of the card node attribute
    protected const string settings_Face_AttributeName = "카드얼굴";
    // Setting back side of the card node attribute
    protected const string settings_Back_AttributeName = "카드뒷면";
    #endregion

    #region MiniGame node names
    // Mini games node name
	protected const string minigame_NodeName = "미니게임";

    // Mini games node attribute
	protected const string minigame_AttributeName = "경기";
    #endregion

    #region Bean node names
    // Beans node name
	protected const string beans_NodeName = "콩";

    // Beans node attribute
	protected const string beans_AttributName = "콩";
    #endregion

    #region Dialogue node names
	// Dialogues node name
	protected const string dialogues_NodeName = "대화";

    // Dialogues node attribute
	protected const string dialogues_AttributeName = "대화";
    #endregion

    #region Hidden dialogue node names
    // Hidden dialogues node name
	protected const string hidden_NodeName = "숨겨진";

    // Hidden dialogues node attribute
	protected const string hidden_AttributeName = "숨겨진";
    #endregion

    #region Trophies node names
    // Trophies node name
	protected const string trophies_NodeName = "트로피";

    // Trophies card flipping attribute name
	protected const string trophies_Count_NodeName = "카운트";

    // Trophies showed UI attribute node name
	protected const string trophies_Showed_NodeName = "보여주었다";

    // Trophies hints using attribute node name
    protected const string trophies_Hints_NodeName = "중고힌트";

    // Trophies atbribute node name
	protected const string trophies_AttributeName = "트로피";
    #endregion

    #region Levels node names
    // Levels node name
	protected const string levels_NodeName = "레벨";

    // Levels - current level showed on the screen attribute node name
    protected const string levels_levelSelect = "레벨선택";

    // Levels - current world showed on the screen attribute node name
    protected const string levels_packSelect = "팩선택";

    // Levels status node attribute
    protected const string levels_Status_AttributeName = "지위";

    // Levels stars node attribute
	protected const string levels_Stars_AttributeName = "별";

    // Levels start level loading attribute node name
    protected const string levels_PlayOpen_AttributeName = "열다놀이";

    // Levels wild card node attribute
	protected const string levels_Wild_Card_Got_AttributeName = "야생의";

    // Levels wildcard count node attribute
    protected static readonly string[] levels_wildCard_AttributeName = new string[]
    {
        "야생_0", "야생_1", "야생_2", "야생_3"
    };
    #endregion

    #region Heroes node names
    // Heroes node name
	protected const string heroes_NodeName = "영웅";

    // Heroes arrray node attribute
	protected static readonly string[] heroes_AttributeName =
	{
		"영웅_0", "영웅_1", "영웅_2", "영웅_3", "영웅_4"
	};

    // Heroes open status node attribute
	protected static readonly string[] heroes_Open_AttributeName =
    {
        "열린영웅_0", "열린영웅_1", "열린영웅_2", "열린영웅_3", "열린영웅_4"
    };
    #endregion

    #region Progress node names
    // Progress bar name
	protected const string progress_NodeName = "진행";

    // Total mistakes count node attribute
	protected const string progress_Mistakes_AttributeName = "실수";

    // Total gold count node attribute
	protected const string progress_Gold_AttributeName = "금";

    // Total time node attribute
	protected const string progress_Time_AttributeName = "시각";
    #endregion

    #region Profiler paths
	// Windows platform path
	protected const string pathPC = @"\DigiMight\Snow White Solitaire. Charmed Kingdom";

	// Android platform path
	protected const string pathMobile = "";
    #endregion
}
