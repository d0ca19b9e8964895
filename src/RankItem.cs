/*
 * Pooled rank row. Its write-only properties turn values into UI: the head image is loaded through
 * NetworkManager, the nickname is shortened, the level sprite is chosen by range, the contribution
 * is formatted, and the medal is toggled. ResetItem sets each property back to an empty or zero
 * value.
 */
using UnityEngine;
using UnityEngine.UI;

public class RankItem : MonoBehaviour
{
	[SerializeField]
	private RawImage headImg;
	[SerializeField]
	private Text nickName;
	[SerializeField]
	private Text userLevel;
	[SerializeField]
	private Image userLevelImg;
	[SerializeField]
	private Text contribution;
	[SerializeField]
	private Image medal;

	public string HeadImg
	{
		set
		{
			SingletonManager<NetworkManager>.Instance.LoadImg(headImg, value);
		}
	}

	public string NickName
	{
		set
		{
			string temp = string.Empty;
			// Names of 11 or more characters keep their first 9 plus "...", so "abcdefghijk"
			// becomes "abcdefghi...". A 10-character name is shown whole. A null value throws on
			// Length.
			if (value.Length >= 11)
				temp = value.Substring(0, 9) + "...";
			else
				temp = value;
			nickName.text = "<color=#ffffff>" + temp + "</color>";
		}
	}

	public int UserLevel
	{
		set
		{
			userLevel.text = "<color=#ffffff>" + value.ToString() + "</color>";
			// Levels of 2 or less, including 0 and negatives, use the first sprite. 23 falls in 21
			// to 25. Anything above 50 reuses the 46 to 50 sprite.
			if (value <= 2)
			{
				userLevelImg.overrideSprite = SingletonManager<VeltaTiaResourceManager>.Instance.userLevel_1_2;
			}
			else if (value <= 5 && value >= 3)
			{
				userLevelImg.overrideSprite = SingletonManager<VeltaTiaResourceManager>.Instance.userLevel_3_5;
			}
			else if (value <= 10 && value >= 6)
			{
				userLevelImg.overrideSprite = SingletonManager<VeltaTiaResourceManager>.Instance.userLevel_6_10;
			}
			else if (value <= 15 && value >= 11)
			{
				userLevelImg.overrideSprite = SingletonManager<VeltaTiaResourceManager>.Instance.userLevel_11_15;
			}
			else if (value <= 20 && value >= 16)
			{
				userLevelImg.overrideSprite = SingletonManager<VeltaTiaResourceManager>.Instance.userLevel_16_20;
			}
			else if (value <= 25 && value >= 21)
			{
				userLevelImg.overrideSprite = SingletonManager<VeltaTiaResourceManager>.Instance.userLevel_21_25;
			}
			else if (value <= 30 && value >= 26)
			{
				userLevelImg.overrideSprite = SingletonManager<VeltaTiaResourceManager>.Instance.userLevel_26_30;
			}
			else if (value <= 35 && value >= 31)
			{
				userLevelImg.overrideSprite = SingletonManager<VeltaTiaResourceManager>.Instance.userLevel_31_35;
			}
			else if (value <= 40 && value >= 36)
			{
				userLevelImg.overrideSprite = SingletonManager<VeltaTiaResourceManager>.Instance.userLevel_36_40;
			}
			else if (value <= 45 && value >= 41)
			{
				userLevelImg.overrideSprite = SingletonManager<VeltaTiaResourceManager>.Instance.userLevel_41_45;
			}
			else if (value <= 50 && value >= 46)
			{
				userLevelImg.overrideSprite = SingletonManager<VeltaTiaResourceManager>.Instance.userLevel_46_50;
			}
			else
			{
				userLevelImg.overrideSprite = SingletonManager<VeltaTiaResourceManager>.Instance.userLevel_46_50;
			}
		}
	}

	public long Contribution
	{
		set
		{
			// A value of 1200 is shown as the number inside two nested color tags.
			contribution.text = "<color=#a3a3a3>贡献" + "<color=#ff2951>" + value.ToString() + "种子</color></color>";
		}
	}

	public bool Medal
	{
		set
		{
			if (value)
			{
				medal.gameObject.SetActive(true);
			}
			else
			{
				medal.gameObject.SetActive(false);
			}
		}
	}

	public void ResetItem(){
		// What LoadImg does with a null URL depends on NetworkManager.
		HeadImg = null;
		userLevelImg.overrideSprite = null;
		NickName = string.Empty;
		// Setting level 0 assigns the 1 to 2 sprite right after the override was cleared, so a
		// reset row still shows that icon.
		UserLevel = 0;
		Contribution = 0;
		Medal = false;
	}
}
