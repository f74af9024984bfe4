using UnityEngine;

/// <summary>
/// Base of the sponsor popups. The logo rows (SponsorLogo) report a tap on a logo through
/// UpdateSponsorLogoBtn with the row's sponsor or chain mission id.
/// </summary>
public abstract class SponsorPopup : MonoBehaviour
{
	protected Transform m_trasform;

	public bool IsShow { get; set; }

	public abstract void UpdateSponsorLogoBtn(int SelectId);
}
