// Stand-ins for outside libraries that the game names in `using` directives but uses nothing from; not the
// libraries. An assembly holds a namespace only through a type in it, so each has one empty internal class.

// An unknown utility library (SK_Eff_DecRate*.cs).
namespace WhiteCat { internal static class Placeholder { } }

// The Smart Localization asset (MissionListItem, MissionRewardMsg).
namespace SmartLocalization { internal static class Placeholder { } }

// The JsonFx serializer (SKCardEffect, CBattleSkill, CardSkill).
namespace JsonFx.Json { internal static class Placeholder { } }

// The ProudNet networking library (BattleAI*.cs).
namespace Nettention.Proud { internal static class Placeholder { } }

// An unknown secure-types library (FriendInfo).
namespace SecureUnity { internal static class Placeholder { } }
