/*
 * Holds every user-facing string for the selected language, read from one XML resource. Awake
 * publishes the component as Instance, and Init fills the fields section by section. Each section
 * is the list of item texts under one element name. Each getter maps list positions to fields, so
 * the item order in the XML decides which text lands in which field. A fixed-size section needs at
 * least as many items as the indexes it reads; extra items are ignored.
 */
using System.Collections.Generic;
using UnityEngine;

public class Messages : MonoBehaviour {
	/// <summary>
	/// Set in Awake; the last instance to wake replaces any earlier one.
	/// </summary>
	public static Messages Instance = null;

    /// <summary>
    /// Resource name without extension, set in Init from the language.
    /// </summary>
    private string xmlFileName 
        = string.Empty;

    /// <summary>
    /// This and the following path strings are XML element names passed to HandlingXML, so each
    /// must match the file's element exactly, spelling included.
    /// </summary>
    private string msgPath
        = "messages";

    private string infoPath
        = "info";

    private string socialPath
        = "social";

    private string menuPath 
        = "menu";

    private string ingamePath
        = "buttons";

    /// <summary>
    /// Feeds the tower upgrade and destroy buttons and the skill labels, not the titles.
    /// </summary>
    private string towerSkillsPath
        = "skils";

    private string towerTitlesPath
        = "titles";

    private string towerDescriptionsPath
        = "descriptions";

    private string buildingTitlesPath
        = "building_titles";

    private string buildingDescriptionsPath
        = "building_descriptions";

    private string upgradeLevelPath
        = "upgrade";

    private string tutorialPath
        = "tutorial";

    private string introPath
        = "intro";

    private string outroPath
        = "outro";

    //MESSAGES
    public string msg_NOT_ENOUGHT_RESOURCES;
    /// <summary>
    /// Declaration order doesn't matter here: GetMessages puts item 0 into msg_BUY and item 1 into
    /// msg_NOT_ENOUGHT_RESOURCES.
    /// </summary>
    public string msg_BUY;
    public string msg_ARE_YOU_SURE_YOU_WANT_TO_QUIT;
    public string msg_CANCEL_CONSTRUCTION;
    public string msg_ERR_NAME;
    public string msg_ERR_TOWN;
    public string msg_ERR_EMAIL;
    public string msg_SUCCES_SCORE;
    public string msg_FAIL_SCORE;
    public string msg_WARNING_SCORE;
    public string msg_FAIL_SECURITY;
    public string msg_NOT_VALID_CODE;
    public string msg_ERR_PURCHASE;

    //INFO
    public string info_SEASONS;
    /// <summary>
    /// Filled from the info section as items 0 to 13, in the order declared here starting with
    /// info_SEASONS.
    /// </summary>
    public string info_LEVELS;
    public string info_VOLUME;
    public string info_QUALITY;
    public string info_ARROW_TOWER;
    public string info_SIGE_TOWER;
    public string info_WATER_TOWER;
    public string info_ICE_TOWER;
    public string info_FLAME_TOWER;
    public string info_AIR_TOWER;
    public string info_TOWN_HALL;
    public string info_STONE_MINE;
    public string info_LUMBER_MILL;
    public string info_WORK_SHOP;

    //SOCIAL
    public string social_TITLE;
    /// <summary>
    /// FBScene uses these for its feed posts; it replaces the XlevelX marker in the map and story
    /// descriptions.
    /// </summary>
    public string social_CAPTION;
    public string social_DESCRIPTION_MAP;
    public string social_DESCRIPTION_STORY;
    public string social_DESCRIPTION_SURVIVAL;
    public string social_DESCRIPTION_MAIN;

    //MENU
    public string menu_RESUME;
    /// <summary>
    /// Items 0 to 16 of the menu section, in declaration order from menu_RESUME.
    /// </summary>
    public string menu_NEW_GAME;
    public string menu_OPTIONS;
    public string menu_QUIT;
    public string menu_RESOLUTION;
    public string menu_AUDIO;
    public string menu_MUSIC;
    public string menu_EFFECTS;
    public string menu_VIDEO;
    public string menu_QUALITY;
    public string menu_SURVIVAL;
    public string menu_STORY;
    public string menu_WIN_NEW_GAME;
    public string menu_WIN_OPTIONS;
    public string menu_GAMEPLAY;
    public string menu_COSTS;
    public string menu_LEVEL;

    //BUTTONS INGAME
    public string ingame_BTN_QUIT;
    public string ingame_BTN_NEXT_LEVEL;
    public string ingame_BTN_MAP_MAIN_MENU;
    public string ingame_BTN_MAP_NEXT_LEVEL;
    public string ingame_BTN_REPLAY;
    public string ingame_BTN_SEND;
    public string ingame_BTN_NAME;
    public string ingame_BTN_TOWN;
    public string ingame_BTN_EMAIL;
    public string ingame_BTN_SCORE;

    //TOWERS' TITLES
    public string ingame_AIR_TOWER_TITLE;
    /// <summary>
    /// Tower titles come from titles items 0 to 5. The four building titles come from the separate
    /// building_titles section.
    /// </summary>
    public string ingame_ARROW_TOWER_TITLE;
    public string ingame_FLAME_TOWER_TITLE;
    public string ingame_ICE_TOWER_TITLE;
    public string ingame_SIGE_TOWER_TITLE;
    public string ingame_WATER_TOWER_TITLE;
    public string ingame_WORKSHOP_BUILDING_TITLE;
    public string ingame_TOWNHALL_BUILDING_TITLE;
    public string ingame_STONEMINE_BUILDING_TITLE;
    public string ingame_LUMBERMILL_BUILDING_TITLE;

    //TOWERS' DESCRIPTIONS
    public string ingame_AIR_TOWER_DESCRIPTION;
    /// <summary>
    /// Split the same way as the titles: towers from descriptions, buildings from
    /// building_descriptions.
    /// </summary>
    public string ingame_ARROW_TOWER_DESCRIPTION;
    public string ingame_FLAME_TOWER_DESCRIPTION;
    public string ingame_ICE_TOWER_DESCRIPTION;
    public string ingame_SIGE_TOWER_DESCRIPTION;
    public string ingame_WATER_TOWER_DESCRIPTION;
    public string ingame_WORKSHOP_BUILDING_DESCRIPTION;
    public string ingame_TOWNHALL_BUILDING_DESCRIPTION;
    public string ingame_STONEMINE_BUILDING_DESCRIPTION;
    public string ingame_LUMBERMILL_BUILDING_DESCRIPTION;

    //TOWERS
    public string ingame_BTN_TOWER_UPGRADE;
    public string ingame_BTN_TOWER_DESTROY;
    public string ingame_TOWER_SKILL_RANGE;
    public string ingame_TOWER_SKILL_FIRE_RATE;
    public string ingame_TOWER_SKILL_DAMAGE;

    //ADVANCE
    public string ingame_ADVANCE_DESCRIPTION;

    //TUTORIAL, INTRO, OUTRO
    public List<string> tutsTxts = new List<string>();
    /// <summary>
    /// Variable-length sections with one entry per item. They are only appended to, so a second
    /// Init adds the texts again after the first set.
    /// </summary>
    public List<string> introTxts = new List<string>();
    public List<string> outroTxts = new List<string>();

	// Use this for initialization
    void Awake()  {
			Instance = this;
	}

    /// <summary>
    /// Needs DataManager.Instance. A second run re-reads every section and overwrites the
    /// single-value fields.
    /// </summary>
    public void Init() {
        // The selected language's string form plus _TD, so a value printing as EN loads the EN_TD
        // resource.
        xmlFileName = DataManager.Instance.SelectedLanguage.ToString() + "_TD";

        //MESSAGES
        // Each section reads and parses the whole file again, so one Init performs 14 parses.
        List<string> _strs = HandlingXML.ReadFromResources(xmlFileName, msgPath);
        GetMessages(_strs);
        // The getter has already copied the strings out, so clearing the list leaves the fields
        // intact before the next section's list replaces it.
        _strs.Clear();

        //INFO
        _strs = HandlingXML.ReadFromResources(xmlFileName, infoPath);
        GetInfo(_strs);
        _strs.Clear();

        //SOCIAL
        _strs = HandlingXML.ReadFromResources(xmlFileName, socialPath);
        GetSocial(_strs);
        _strs.Clear();

        //MENU
        _strs = HandlingXML.ReadFromResources(xmlFileName, menuPath);
        GetMenu(_strs);
        _strs.Clear();

        //INGAME
        _strs = HandlingXML.ReadFromResources(xmlFileName, ingamePath);
        GetInGame(_strs);
        _strs.Clear();

        //TOWER TITLES
        _strs = HandlingXML.ReadFromResources(xmlFileName, towerTitlesPath);
        GetTowersTitles(_strs);
        _strs.Clear();

        //TOWER DESCRIPTIONS
        _strs = HandlingXML.ReadFromResources(xmlFileName, towerDescriptionsPath);
        GetTowersDescriptions(_strs);
        _strs.Clear();

        //TOWER MENU'S
        _strs = HandlingXML.ReadFromResources(xmlFileName, towerSkillsPath);
        GetTowersSkills(_strs);
        _strs.Clear();

        //BUILDING TITLES
        _strs = HandlingXML.ReadFromResources(xmlFileName, buildingTitlesPath);
        GetBuildingsTitles(_strs);
        _strs.Clear();

        //BUILDING DESCRIPTIONS
        _strs = HandlingXML.ReadFromResources(xmlFileName, buildingDescriptionsPath);
        GetBuildingsDescriptions(_strs);
        _strs.Clear();

        //ADVANCE
        _strs = HandlingXML.ReadFromResources(xmlFileName, upgradeLevelPath);
        GetUpgradeLevel(_strs);
        _strs.Clear();

        //TUTORIAL
        _strs = HandlingXML.ReadFromResources(xmlFileName, tutorialPath);
        GetTutorial(_strs);
        _strs.Clear();

        //INTRO
        _strs = HandlingXML.ReadFromResources(xmlFileName, introPath);
        GetIntro(_strs);
        _strs.Clear();

        //OUTRO
        _strs = HandlingXML.ReadFromResources(xmlFileName, outroPath);
        GetOutro(_strs);
        _strs.Clear();
    }

    private void GetMessages(List<string> _items)
    {
        // Too few items throws ArgumentOutOfRangeException at the first missing index. Earlier
        // fields of this section stay set, and later sections stay unread.
        msg_BUY                             = _items[0];
        msg_NOT_ENOUGHT_RESOURCES           = _items[1];
        msg_ARE_YOU_SURE_YOU_WANT_TO_QUIT   = _items[2];
        msg_CANCEL_CONSTRUCTION             = _items[3];
        msg_ERR_NAME                        = _items[4];
        msg_ERR_TOWN                        = _items[5];
        msg_ERR_EMAIL                       = _items[6];
        msg_SUCCES_SCORE                    = _items[7];
        msg_FAIL_SCORE                      = _items[8];
        msg_WARNING_SCORE                   = _items[9];
        msg_FAIL_SECURITY                   = _items[10];
        msg_NOT_VALID_CODE                  = _items[11];
        msg_ERR_PURCHASE                    = _items[12];
    }

    private void GetInfo(List<string> _items)
    {
        // Index order is seasons, levels, volume, quality, then towers as arrow, sige, water, ice,
        // flame, air, then four buildings.
        info_SEASONS                        = _items[0];
        info_LEVELS                         = _items[1];
        info_VOLUME                         = _items[2];
        info_QUALITY                        = _items[3];
        info_ARROW_TOWER                    = _items[4];
        info_SIGE_TOWER                     = _items[5];
        info_WATER_TOWER                    = _items[6];
        info_ICE_TOWER                      = _items[7];
        info_FLAME_TOWER                    = _items[8];
        info_AIR_TOWER                      = _items[9];
        info_TOWN_HALL                      = _items[10];
        info_STONE_MINE                     = _items[11];
        info_LUMBER_MILL                    = _items[12];
        info_WORK_SHOP                      = _items[13];
    }

    private void GetSocial(List<string> _items)
    {
        // Item 0 is the feed title and 1 the caption, followed by the map, story, survival and
        // main descriptions.
        social_TITLE                        = _items[0];
        social_CAPTION                      = _items[1];
        social_DESCRIPTION_MAP              = _items[2];
        social_DESCRIPTION_STORY            = _items[3];
        social_DESCRIPTION_SURVIVAL         = _items[4];
        social_DESCRIPTION_MAIN             = _items[5];
    }
    
    private void GetMenu(List<string> _items)
    {
        menu_RESUME                         = _items[0];
        menu_NEW_GAME                       = _items[1];
        menu_OPTIONS                        = _items[2];
        menu_QUIT                           = _items[3];
        menu_RESOLUTION                     = _items[4];
        menu_AUDIO                          = _items[5];
        menu_MUSIC                          = _items[6];
        menu_EFFECTS                        = _items[7];
        menu_VIDEO                          = _items[8];
        menu_QUALITY                        = _items[9];
        menu_SURVIVAL                       = _items[10];
        menu_STORY                          = _items[11];
        menu_WIN_NEW_GAME                   = _items[12];
        menu_WIN_OPTIONS                    = _items[13];
        menu_GAMEPLAY                       = _items[14];
        menu_COSTS                          = _items[15];
        menu_LEVEL                          = _items[16];
    }

    private void GetInGame(List<string> _items)
    {
        ingame_BTN_QUIT                     = _items[0];
        ingame_BTN_NEXT_LEVEL               = _items[1];
        ingame_BTN_MAP_MAIN_MENU            = _items[2];
        ingame_BTN_MAP_NEXT_LEVEL           = _items[3];
        ingame_BTN_REPLAY                   = _items[4];
        ingame_BTN_SEND                     = _items[5];
        ingame_BTN_NAME                     = _items[6];
        ingame_BTN_TOWN                     = _items[7];
        ingame_BTN_EMAIL                    = _items[8];
        ingame_BTN_SCORE                    = _items[9];
    }

    private void GetTowersTitles(List<string> _items)
    {
        // Tower getters use the order air, arrow, flame, ice, sige, water, which differs from the
        // order in the info section.
        ingame_AIR_TOWER_TITLE              = _items[0];
        ingame_ARROW_TOWER_TITLE            = _items[1];
        ingame_FLAME_TOWER_TITLE            = _items[2];
        ingame_ICE_TOWER_TITLE              = _items[3];
        ingame_SIGE_TOWER_TITLE             = _items[4];
        ingame_WATER_TOWER_TITLE            = _items[5];
    }

    private void GetTowersDescriptions(List<string> _items)
    {
        ingame_AIR_TOWER_DESCRIPTION        = _items[0];
        ingame_ARROW_TOWER_DESCRIPTION      = _items[1];
        ingame_FLAME_TOWER_DESCRIPTION      = _items[2];
        ingame_ICE_TOWER_DESCRIPTION        = _items[3];
        ingame_SIGE_TOWER_DESCRIPTION       = _items[4];
        ingame_WATER_TOWER_DESCRIPTION      = _items[5];
    }

    private void GetTowersSkills(List<string> _items)
    {
        // Upgrade and destroy labels come first, then range, fire rate and damage.
        ingame_BTN_TOWER_UPGRADE            = _items[0];
        ingame_BTN_TOWER_DESTROY            = _items[1];
        ingame_TOWER_SKILL_RANGE            = _items[2];
        ingame_TOWER_SKILL_FIRE_RATE        = _items[3];
        ingame_TOWER_SKILL_DAMAGE           = _items[4];
    }

    private void GetBuildingsTitles(List<string> _items)
    {
        // Building order here is workshop, town hall, stone mine, lumber mill.
        ingame_WORKSHOP_BUILDING_TITLE      = _items[0];
        ingame_TOWNHALL_BUILDING_TITLE      = _items[1];
        ingame_STONEMINE_BUILDING_TITLE     = _items[2];
        ingame_LUMBERMILL_BUILDING_TITLE    = _items[3];
    }

    private void GetBuildingsDescriptions(List<string> _items)
    {
        ingame_WORKSHOP_BUILDING_DESCRIPTION= _items[0];
        ingame_TOWNHALL_BUILDING_DESCRIPTION= _items[1];
        ingame_STONEMINE_BUILDING_DESCRIPTION= _items[2];
        ingame_LUMBERMILL_BUILDING_DESCRIPTION= _items[3];
    }

    private void GetUpgradeLevel(List<string> _items) {
        // Only the first item of the upgrade section is read.
        ingame_ADVANCE_DESCRIPTION          = _items[0];
    }

    private void GetTutorial(List<string> _items) {
        // Copies every item, so an empty section adds nothing.
        for (int i = 0; i < _items.Count; i++) {
            tutsTxts.Add(_items[i]);
        }
    }

    private void GetIntro(List<string> _items) {
        for (int i = 0; i < _items.Count; i++) {
            introTxts.Add(_items[i]);
        }
    }

    private void GetOutro(List<string> _items) {
        for (int i = 0; i < _items.Count; i++) {
            outroTxts.Add(_items[i]);
        }
    }
}
