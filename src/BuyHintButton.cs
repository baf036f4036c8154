/*
 * A purchase button whose enum value is both the hint count on its label and the selector for
 * which IAPManager purchase a click triggers.
 */
using UnityEngine;

public class BuyHintButton : MonoBehaviour 
{
	public enum Type
	{
		/// <summary>
		/// Each value equals its hint count, so a cast to int gives the label number: BUY_10 shows
		/// "Buy 10 hints".
		/// </summary>
		BUY_5 = 5, BUY_10 = 10, BUY_20 = 20
	}

	public Type type = Type.BUY_5;

	private void Awake() {
		GetComponent<UnityEngine.UI.Button>().onClick.AddListener(OnButtonClicked);

		var text = GetComponentInChildren<UnityEngine.UI.Text>();
		int number = (int)type;
		if (DataManager.Data.languageCode == "tr") {
			text.text = number + " ipucu al ";
		} else {
			text.text = "Buy " + number + " hints";
		}
	}

	void OnButtonClicked () {
		switch (type)
		{
		case Type.BUY_5:
			IAPManager.Instance.Buy5Hints();
			break;
		case Type.BUY_10:
			IAPManager.Instance.Buy10Hints();
			break;
		case Type.BUY_20:
			IAPManager.Instance.Buy20Hints();
			break;
		}
	}
}
