// The game's own namespaces that some files name in a `using` directive but take nothing from.
// Each is declared empty here so that those directives resolve.

namespace DataTable { }			// STEP_EVENTMATCH, STEP_MATCH, STEP_MANAGER
namespace contentsInfo { }		// BattleAI, BattleAIManager
namespace Defines { }			// RivalPlayerCard, RankUpRewardPopup
namespace FiveBattleEnum { }	// BattlePanelManager
namespace FiveManaged { }		// BattlePanelManager
namespace ClientCommon { }		// CBattleMCAllStarWarning
namespace DorteTo { }			// MatchManager, MissionItemList, MsgBoxBuff
namespace ProtocolClient { }	// MsgBoxRewardBehaviour, MsgBoxWriteMemo, MsgBoxWriteMail
namespace Network { }			// ColosseumManager
namespace CustomLog { }			// MsgBoxYN_* behaviours
