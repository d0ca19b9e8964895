/*
 * Updates the status bar: wifi sprite, battery sprite and time text. The battery sprite index
 * comes from the level in 20% steps, and sprite 0 is the charging icon.
 */
using UnityEngine;
using UnityEngine.UI;

public class PhoneInfoPanel : BasePanel {
	public Image wifiImg;

	public Sprite[] wifiSprites;

	public Image batteryImg;

	public Sprite[] batterySprites;

	public Text timeTxt;
	int _batteryType;


	public void SetWifi(int state) {
		// A state of -1 keeps the current wifi sprite. Any other value is used directly as a
		// sprite index.
		if (state != -1) {
			wifiImg.sprite = wifiSprites[state];
		}
	}

	public void SetBattery(int cap) {
		// While charging, the charging icon stays.
		if (!SingletonManager<VELTATIAManager>.Instance.onCharging)
		{
			// Rounds up to 20% steps: 0..20 maps to 1 and 100 to 5, so six sprites are needed and
			// 0 is the charging icon.
			_batteryType = Mathf.Max((cap + 19) / 20, 1);
			batteryImg.sprite = batterySprites[_batteryType];
		}
	}

	public void SetBatteryCharging(bool b) {
		if (b) {
			batteryImg.sprite = batterySprites[0];
		}
		else {
			// When unplugged, it recomputes the index from the manager's stored battery level.
			_batteryType = Mathf.Max((SingletonManager<VELTATIAManager>.Instance.batterylevel + 19) / 20, 1);
			batteryImg.sprite = batterySprites[_batteryType];
		}
	}

	public void SetTime(string t) {
		timeTxt.text = t;
	}
}
