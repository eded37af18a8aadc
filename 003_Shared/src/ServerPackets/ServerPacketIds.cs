/// <summary>
/// One member per server packet class, named as the class, so a received index finds its class.
/// </summary>
public enum ServerPacketIds : short
{
    DropItem,
    SetCompass,
    NewMonsterInfo,
    NewNPCInfo,
    DungeonEntranceSpawned,
    DungeonEntranceClosed,
    UserCurrencyStorage,
    StoreCurrencyItem,
    TakeBackCurrencyItem,
    BreachStart,
    BreachEnd,
    ArenaScreen,
    ReservedSpellVisualManifest,
    StateItemEffectManifest,
    MonsterGlowProfileManifest,
    NewMapInfo,
    WorldMapSetupInfo,
    SearchMapResult,
    UserSlotsRefresh,
    UserLocation,
    ChangeAMode,
    ChangePMode,
    ReturnToLogin,
    TimeOfDay,
}
