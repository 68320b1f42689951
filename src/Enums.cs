// 游戏用到的枚举, 数值由使用它们的代码决定
#region 道具
/// <summary>经典道具: EquipController._EqText 与蛇身粒子 SnakeParticle 的顺序</summary>
public enum EquipType { Magnet = 0, Dynamite = 1, SpeedUp = 2, SpeedCut = 3, Invincible = 4, Delayed = 5 }
/// <summary>道具栏/商店道具: ITEMCNT 与 5 个商品的下标</summary>
public enum BurEauPropType { Attract = 0, Dynamite = 1, SpeedCut = 2, Invincible = 3, Delayed = 4 }
/// <summary>延时道具在限时模式增加的秒数: 吃到加 5 秒, 点击道具栏加 10 秒</summary>
public enum DelayPropsType { EatDelay = 5, Clickdelay = 10 }
#endregion
#region 皮肤和背景
/// <summary>
/// Only this enum gives explicit values, so its states map to the fixed ints 0, 1 and 2.
/// </summary>
public enum SkinType { DidnotHave = 0, GotYou = 1, InUse = 2 }
public enum BackType { DidnotHave, GotYou }
public enum PurchaseSkin { Gold, Video }
public enum SkinBackType { Skin, Back }
#endregion
#region 游戏状态
public enum GameType { Play, Pause, Guide, Stage, Death, Brick, Over, missguided }
public enum SceneTypes { Sample, Over }
public enum LoadSceneMain { ClassMain, TimeMain }
/// <summary>
/// True is 0 and False is 1, the reverse of the usual int meaning of a bool.
/// </summary>
public enum TheFirTimeGame { True, False }
/// <summary>回到主界面时金币是否飞入: 1 飞, 0 不飞</summary>
public enum GoldMoveType { None = 0, Start = 1 }
#endregion
#region 视频广告
/// <summary>
/// VideoCount is not a count of members, because Skin and Brick come after it.
/// </summary>
public enum VideoType { None, ResurrectionVideo, DoubieGoldVideo, MaininterfaceisVideo, VideoCount, Skin, Brick }
#endregion
#region 勋章
/// <summary>
/// The medal tables in HomeMedalPopUpLogic are indexed by (int)MedalType, so these 14 members must
/// keep the same order as those tables' 14 entries.
/// </summary>
public enum MedalType
{
    GodOfLoveMedal, KnightOfValor, SwiftHorseMedal, YouGotTheXMedal, OpenManMedal, HatTrick, TheGodOfTheSky,
    SpiritualAdvisorMedal, NeverStopMedal, CombatVeteranMedal, FirstExperienceMedal, MedalOfConstancy,
    TheCrazyForrestMedal, DistinguishedDiplomatMedal
}
#endregion
