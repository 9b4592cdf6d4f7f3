/*
 * Collects shared game data definitions: a static class of string constants for leaderboard,
 * achievement and event IDs, and a set of serializable structs that each hold one kind of data
 * row, such as monsters, pets, weapons, stages, quests, shop entries, notices, rewards, ads and
 * translations. None of the structs has methods, constructors or checks, so every field starts at
 * null, zero or 0f. Any parsing or validation belongs to the code that fills or reads them.
 * Several structs repeat the same sixteen two-letter text fields, so adding another such field
 * means touching each of them.
 */
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Saved;
using System;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using GooglePlayGames.BasicApi.Events;

/// <summary>
/// Being const, each string is compiled into the code that uses it, so a changed value takes effect
/// only where that code is rebuilt; nothing here checks that an ID exists on the service.
/// </summary>
public static class testApp
{
    /// <summary>
    /// Entries are not in numeric order. Numbered leaderboards cover 1 to 43: numbers 2 to 7 are
    /// named with state, and 1 and 8 to 43 with stage, so leaderboard 3 is leaderboard_3_state
    /// while leaderboard 8 is leaderboard_8_stage.
    /// </summary>
    public const string leaderboard_4_state = "LEADERBOARD_4_STATE_ID";
    /// <summary>
    /// The six reward events, numbered 1 to 6, all have a double underscore before the number, as
    /// in event_note_reward__1.
    /// </summary>
    public const string event_note_reward__1 = "EVENT_NOTE_REWARD_1_ID";
    public const string leaderboard_8_stage = "LEADERBOARD_8_STAGE_ID";
    public const string leaderboard_39_stage = "LEADERBOARD_39_STAGE_ID";
    public const string event_note_reward__4 = "EVENT_NOTE_REWARD_4_ID";
    public const string event_note_reward__5 = "EVENT_NOTE_REWARD_5_ID";
    public const string leaderboard_17_stage = "LEADERBOARD_17_STAGE_ID";
    /// <summary>
    /// Ten achievements carry a leading number from 1 to 10 joined to the rest of the name, as in
    /// achievement_1charles; the other achievements have no number.
    /// </summary>
    public const string achievement_4pocahontas = "ACHIEVEMENT_4POCAHONTAS_ID";
    public const string leaderboard_11_stage = "LEADERBOARD_11_STAGE_ID";
    public const string achievement_be_on_the_move = "ACHIEVEMENT_BE_ON_THE_MOVE_ID";
    public const string leaderboard_27_stage = "LEADERBOARD_27_STAGE_ID";
    public const string leaderboard_20_stage = "LEADERBOARD_20_STAGE_ID";
    public const string leaderboard_43_stage = "LEADERBOARD_43_STAGE_ID";
    public const string achievement_5bell = "ACHIEVEMENT_5BELL_ID";
    public const string achievement_beginner_escape = "ACHIEVEMENT_BEGINNER_ESCAPE_ID";
    public const string leaderboard_41_stage = "LEADERBOARD_41_STAGE_ID";
    public const string leaderboard_29_stage = "LEADERBOARD_29_STAGE_ID";
    public const string event_note_reward__6 = "EVENT_NOTE_REWARD_6_ID";
    public const string leaderboard_26_stage = "LEADERBOARD_26_STAGE_ID";
    public const string leaderboard_37_stage = "LEADERBOARD_37_STAGE_ID";
    public const string leaderboard_35_stage = "LEADERBOARD_35_STAGE_ID";
    public const string leaderboard_1_stage = "LEADERBOARD_1_STAGE_ID";
    public const string leaderboard_32_stage = "LEADERBOARD_32_STAGE_ID";
    public const string leaderboard_13_stage = "LEADERBOARD_13_STAGE_ID";
    public const string leaderboard_royal_edict = "LEADERBOARD_ROYAL_EDICT_ID";
    public const string leaderboard_6_state = "LEADERBOARD_6_STATE_ID";
    public const string leaderboard_10_stage = "LEADERBOARD_10_STAGE_ID";
    public const string leaderboard_3_state = "LEADERBOARD_3_STATE_ID";
    public const string leaderboard_38_stage = "LEADERBOARD_38_STAGE_ID";
    public const string leaderboard_42_stage = "LEADERBOARD_42_STAGE_ID";
    public const string leaderboard_19_stage = "LEADERBOARD_19_STAGE_ID";
    public const string achievement_2cinderella = "ACHIEVEMENT_2CINDERELLA_ID";
    public const string achievement_8marie = "ACHIEVEMENT_8MARIE_ID";
    public const string leaderboard_16_stage = "LEADERBOARD_16_STAGE_ID";
    public const string leaderboard_25_stage = "LEADERBOARD_25_STAGE_ID";
    public const string achievement_6charlotte = "ACHIEVEMENT_6CHARLOTTE_ID";
    public const string achievement_3snow_white = "ACHIEVEMENT_3SNOW_WHITE_ID";
    public const string leaderboard_22_stage = "LEADERBOARD_22_STAGE_ID";
    public const string leaderboard_31_stage = "LEADERBOARD_31_STAGE_ID";
    public const string leaderboard_14_stage = "LEADERBOARD_14_STAGE_ID";
    public const string leaderboard_28_stage = "LEADERBOARD_28_STAGE_ID";
    public const string leaderboard_5_state = "LEADERBOARD_5_STATE_ID";
    public const string achievement_10sophie = "ACHIEVEMENT_10SOPHIE_ID";
    public const string leaderboard_9_stage = "LEADERBOARD_9_STAGE_ID";
    public const string achievement_dangerous_situation = "ACHIEVEMENT_DANGEROUS_SITUATION_ID";
    public const string event_note_reward__2 = "EVENT_NOTE_REWARD_2_ID";
    public const string leaderboard_30_stage = "LEADERBOARD_30_STAGE_ID";
    public const string achievement_1charles = "ACHIEVEMENT_1CHARLES_ID";
    public const string leaderboard_34_stage = "LEADERBOARD_34_STAGE_ID";
    public const string leaderboard_15_stage = "LEADERBOARD_15_STAGE_ID";
    public const string leaderboard_12_stage = "LEADERBOARD_12_STAGE_ID";
    public const string leaderboard_40_stage = "LEADERBOARD_40_STAGE_ID";
    public const string leaderboard_21_stage = "LEADERBOARD_21_STAGE_ID";
    public const string achievement_7cleo = "ACHIEVEMENT_7CLEO_ID";
    public const string leaderboard_23_stage = "LEADERBOARD_23_STAGE_ID";
    public const string achievement_original_intention_consistency = "ACHIEVEMENT_ORIGINAL_INTENTION_CONSISTENCY_ID";
    public const string leaderboard_18_stage = "LEADERBOARD_18_STAGE_ID";
    public const string achievement_perfect_adaptation = "ACHIEVEMENT_PERFECT_ADAPTATION_ID";
    public const string event_note_reward__3 = "EVENT_NOTE_REWARD_3_ID";
    public const string leaderboard_dungeon_of_the_dead_sleeps = "LEADERBOARD_DUNGEON_OF_THE_DEAD_SLEEPS_ID";
    public const string achievement_9odette = "ACHIEVEMENT_9ODETTE_ID";
    public const string achievement_late_bloomer = "ACHIEVEMENT_LATE_BLOOMER_ID";
    public const string leaderboard_24_stage = "LEADERBOARD_24_STAGE_ID";
    public const string leaderboard_36_stage = "LEADERBOARD_36_STAGE_ID";
    public const string leaderboard_33_stage = "LEADERBOARD_33_STAGE_ID";
    public const string leaderboard_7_state = "LEADERBOARD_7_STATE_ID";
    public const string leaderboard_2_state = "LEADERBOARD_2_STATE_ID";
}

/// <summary>
/// Pairs a coupon and an email with an int type and a string value; value stays a string for every
/// type, so turning it into a number is up to the reader.
/// </summary>
[System.Serializable]
public struct IndemnificationContent
{
    public string coupon;
    public string email;
    public int type;
    public string value;
}

/// <summary>
/// Both fields are strings, so if anything orders rows by index it compares text, where "10" comes
/// before "9".
/// </summary>
[System.Serializable]
public struct LeadeBoardContent
{
    public string scene;
    public string index;
}

/// <summary>
/// Only strIndex is text; the four stats are int, so no fractional stat can be stored here.
/// </summary>
[System.Serializable]
public struct MonsterContent
{
    public string strIndex;
    public int iMaxHitPoint;
    public int iAttack;
    public int iRegist;
    public int iGold;
}

/// <summary>
/// date is kept as a raw string. The other sixteen fields each hold one text, and id is one of
/// those text fields, alongside ko and en.
/// </summary>
[System.Serializable]
public struct NoticeContent
{
    public string date;
    public string ko;
    public string en;
    public string ja;
    public string fr;
    public string de;
    public string pt;
    public string ru;
    public string cs;
    public string ct;
    public string it;
    public string es;
    public string id;
    public string vi;
    public string tr;
    public string th;
    public string hi;
}

/// <summary>
/// Keeps base hp and attack plus the per-upgrade amounts iUpHp and iUpAtt, all as int, next to
/// iMaxstength and iGrade.
/// </summary>
[System.Serializable]
public struct PetContent
{
    public string strIndex;
    public string strNameIndex;
    public int iHp;
    public int iAtt;
    public int iMaxstength;
    public int iGrade;
    public int iUpHp;
    public int iUpAtt;
}

/// <summary>
/// Same field layout as GachaContent but a distinct type, so a value of one cannot be assigned to
/// the other without copying the fields.
/// </summary>
[System.Serializable]
public struct PetGachaContent
{
    public string Index;
    /// <summary>
    /// gold and chance are float, so amounts and odds can carry fractions; nothing here bounds
    /// chance to any range.
    /// </summary>
    public float gold;
    public float chance;
}

/// <summary>
/// Every field is a string, including time and durationhour, whereas DailyRewardContent and
/// PrincessContent keep durationhour as int. Its text fields are kr, en, jp and zh rather than the
/// sixteen used elsewhere.
/// </summary>
[System.Serializable]
public struct PushContent
{
    public string item;
    public string time;
    public string durationhour;
    public string value;
    public string kr;
    public string en;
    public string jp;
    public string zh;
}

/// <summary>
/// Type and Count are int, while Value and Reward stay strings for the reader to interpret.
/// </summary>
[System.Serializable]
public struct QuestContent
{
    public string Scene;
    public int Type;
    public string Value;
    public int Count;
    public string text;
    public string Reward;
}

[System.Serializable]
public struct QuestItemContent
{
    public string strIndex;
    public string strName;
    public string strText;
}

/// <summary>
/// Ties one scene name and an iClearChapter and iClearStage pair to three index strings, strIndex1
/// to strIndex3.
/// </summary>
[System.Serializable]
public struct ShopContent
{
    public string strSceneName;
    public int iClearChapter;
    public int iClearStage;
    public string strIndex1;
    public string strIndex2;
    public string strIndex3;
}

/// <summary>
/// fSpeed and fJump are float while level, upgrade gold, hp and attack are int; both skill fields
/// are plain strings.
/// </summary>
[System.Serializable]
public struct StatusContent
{
    public string strIndex; //0
    public string strChangeClass; //1
    public int iLevel; //2
    public int iUpgradegold; //3
    public int iHp; //4
    public int iAtt; //5
    public float fSpeed; //6
    public float fJump; //7
    public string strActiveskill; //8
    public string strPassiveskill; //9
}

[System.Serializable]
public struct StageContent
{
    public string Scene;
    public string StageName;
    public int ClearGold;
    public int StageState;
}

/// <summary>
/// Each success and great pair of float chances belongs to one source, shop, gacha or training;
/// nothing keeps a pair within any bound.
/// </summary>
[System.Serializable]
public struct StrengthContent
{
    public int iStrengthLevel;
    public float fSuccessIncreaseValue;
    public float fGreateIncreaseValue;
    public float fShopSuccessChance;
    public float fShopGreatChance;
    public float fGachaSuccessChance;
    public float fGachaGreatChance;
    public float fTrainningSuccessChance;
    public float fTrainningGreatChance;

}

/// <summary>
/// Holds three int times per scene; this type does not fix their unit.
/// </summary>
[System.Serializable]
public struct TimeTableContent
{
    public string Scene;
    public int time1;
    public int time2;
    public int time3;
}

/// <summary>
/// Six parallel slots: index k of strMob, iHitpoint, iHitAtk and iGold belongs together, so slot 2
/// is strMob2 with iHitpoint2, iHitAtk2 and iGold2. These are separate fields, not arrays, so
/// looping over slots needs a switch or reflection, and a seventh slot means four new fields.
/// </summary>
[System.Serializable]
public struct TrainningTileContent
{
    public int Index;
    public string strMob0;
    public string strMob1;
    public string strMob2;
    public string strMob3;
    public string strMob4;
    public string strMob5;

    public int iHitpoint0;
    public int iHitpoint1;
    public int iHitpoint2;
    public int iHitpoint3;
    public int iHitpoint4;
    public int iHitpoint5;

    public int iHitAtk0;
    public int iHitAtk1;
    public int iHitAtk2;
    public int iHitAtk3;
    public int iHitAtk4;
    public int iHitAtk5;

    public int iGold0;
    public int iGold1;
    public int iGold2;
    public int iGold3;
    public int iGold4;
    public int iGold5;
}

/// <summary>
/// Holds a single text with its idx and langaue strings, so each language of one idx needs a row of
/// its own.
/// </summary>
[System.Serializable]
public struct TranslationContent
{
    public string idx;
    public string text;
    public string langaue;
}

[System.Serializable]
public struct WeaponContent
{
    public string strIndex;
    public string strNameIndex;
    public int iAtt;
    public int iMaxstength;
    public int iGoldcost;
    public int iDiacost;
    public int iGrade;
}

/// <summary>
/// Both fields, time included, are strings.
/// </summary>
[System.Serializable]
public struct CompetiveContent
{
    public string board;
    public string time;
}

/// <summary>
/// type is an int and value a string, the same pairing IndemnificationContent uses.
/// </summary>
[System.Serializable]
public struct CompetiveRewardContent
{
    public int type;
    public string value;
}

/// <summary>
/// package and icon are strings and reward and rewardtype are ints, followed by the sixteen text
/// fields.
/// </summary>
[System.Serializable]
public struct CPIContent
{
    public string package;
    public string icon;
    public int reward;
    public int rewardtype;
    public string ko;
    public string en;
    public string ja;
    public string cs;
    public string ct;
    public string de;
    public string it;
    public string es;
    public string fr;
    public string id;
    public string pt;
    public string vi;
    public string tr;
    public string th;
    public string hi;
    public string ru;

}

/// <summary>
/// One video-ad offer row: ads names the network ("unityad" or "admob"), idx its game or ad unit
/// id, time the cooldown in seconds after a reward.
/// </summary>
[System.Serializable]
public struct ADContent
{
    public string ads;
    public string icon;
    public string idx;
    public int reward;
    public int rewardtype;
    public float time;
    public string ko;
    public string en;
    public string ja;
    public string cs;
    public string ct;
    public string de;
    public string it;
    public string es;
    public string fr;
    public string id;
    public string pt;
    public string vi;
    public string tr;
    public string th;
    public string hi;
    public string ru;
}

/// <summary>
/// starttime is a string while durationhour, type and value are int, unlike PushContent where
/// durationhour is text.
/// </summary>
[System.Serializable]
public struct DailyRewardContent
{
    public string item;
    public string starttime;
    public string ko;
    public string en;
    public string ja;
    public string fr;
    public string de;
    public string pt;
    public string ru;
    public string cs;
    public string ct;
    public string it;
    public string es;
    public string id;
    public string vi;
    public string tr;
    public string th;
    public string hi;
    public int durationhour;
    public int type;
    public int value;

}

/// <summary>
/// Gold, Cash, ticket and chargeMin are int, alongside the ClearChapter and ClearStage pair that
/// ShopContent also carries.
/// </summary>
[System.Serializable]
public struct DefaultContent
{
    public int Gold;
    public int Cash;
    public string Name;
    public int ClearChapter;
    public int ClearStage;
    public int ticket;
    public int chargeMin;
}

/// <summary>
/// Same shape as PetGachaContent: an Index string with float gold and chance.
/// </summary>
[System.Serializable]
public struct GachaContent
{
    public string Index;
    public float gold;
    public float chance;
}

/// <summary>
/// iReward is the only int; strValue, like the chapter and index fields, is text.
/// </summary>
[System.Serializable]
public struct HeroNoteontent
{
    public string strChapter;//0
    public string strIndex1;//1
    public string strIndex2;//2
    public string strIndex3;//3
    public string strIndex4;//4
    public string strIndex5;//5
    public string strIndex6;//6
    public string strIndex7;//7
    public int iReward;
    public string strValue;

}

/// <summary>
/// Serializable resolves through using System, so it is the same attribute as System.Serializable
/// above. The fields match DailyRewardContent plus an index string.
/// </summary>
[Serializable]
public struct PrincessContent
{
    public string item;
    public string starttime;
    public string index;
    public string ko;
    public string en;
    public string ja;
    public string fr;
    public string de;
    public string pt;
    public string ru;
    public string cs;
    public string ct;
    public string it;
    public string es;
    public string id;
    public string vi;
    public string tr;
    public string th;
    public string hi;
    public int durationhour;
    public int type;
    public int value;
}

/// <summary>
/// Pairs two string keys per row, princessidx and leadeboardidx, with no check that either exists.
/// </summary>
[Serializable]
public struct PrincessLeaderBoardContent
{
    public string princessidx;
    public string leadeboardidx;
}
