using Packet;
using UnityEngine;

/// <summary>
/// The window telling what a kacha machine can give: its name, its partners and its items.
/// </summary>
public class KachaDetailWindow : MonoBehaviour
{
	[SerializeField]
	private UILabel kachaNameText;
	[SerializeField]
	private UILabel partnerNamesText;
	[SerializeField]
	private UILabel itemNamesText;

	public void OpenByScene(KachaDetail kachaDetail)
	{
		kachaNameText.text = kachaDetail.kachaName;
		partnerNamesText.text = string.Join("、", kachaDetail.AllPartnerDatas().ConvertAll(x => x.name).ToArray());
		itemNamesText.text = string.Join("、", kachaDetail.AllEquipmentItemDatas().ConvertAll(x => x.name).ToArray());
		gameObject.SetActive(true);
	}
}
