/// <summary>
/// Counter-attack clip (SWFPanelManager.PlayCounterAttack): the same two card arts as the attack clip,
/// mc_art01 for the attacking card and mc_art02 for the card that counters.
/// </summary>
public class CBattleMCCounterAttack : CBattleMCAttackDefense
{
}
